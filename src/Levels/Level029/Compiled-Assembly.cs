using UnityEngine;

namespace Game.Levels.Level029
{
    public class Level029Water : MonoBehaviour
    {
        public enum WaterColor
        {
            Empty,
            X,
            Blue,
            Yellow,
            Red,
            Orange,
            Purple,
            Green,
            White
        }

        [System.Serializable]
        public class Recipe
        {
            public WaterColor ingredientFirst;
            public WaterColor ingredientSecond;
            public WaterColor result;
            public bool playSound;

            public bool Suitable(WaterColor proposedIngredientFirst, WaterColor proposedIngredientSecond)
            {
                if (proposedIngredientFirst == ingredientFirst && proposedIngredientSecond == ingredientSecond || 
                    proposedIngredientFirst == ingredientSecond && proposedIngredientSecond == ingredientFirst)
                {
                    return true;
                }

                return false;
            }
        }

        public WaterColor waterColor;

        public Recipe[] recipes;
        
        public Color colorBlue;
        public Color colorYellow;
        public Color colorRed;
        public Color colorOrange;
        public Color colorPurple;
        public Color colorGreen;
        public Color colorWhite;

        private SpriteRenderer _renderer;

        private void Awake()
        {
            _renderer = GetComponent<SpriteRenderer>();
        }

        Color GetColorByWaterCode(WaterColor waterColor)
        {
            switch (waterColor)
            {
                case WaterColor.Blue:
                {
                    return colorBlue;
                }
                case WaterColor.Yellow:
                {
                    return colorYellow;
                }
                case WaterColor.Red:
                {
                    return colorRed;
                }
                case WaterColor.Orange:
                {
                    return colorOrange;
                }
                case WaterColor.Purple:
                {
                    return colorPurple;
                }
                case WaterColor.Green:
                {
                    return colorGreen;
                }
                default:
                {
                    return colorWhite;
                }
            }
        }

        public void UseBottle(Level029Bottle bottle)
        {
            if (bottle.empty)
            {
                
                bottle.SetWaterColor(waterColor);
                
                Game.Managers.AudioManager.Instance.PlaySound("Water");
            }
            else
            {
                Game.Managers.AudioManager.Instance.PlaySound("WaterOut");
                
                WaterColor result = Mix(waterColor, bottle.waterColor);
                waterColor = result;

                DG.Tweening.ShortcutExtensions43.DOColor(_renderer, GetColorByWaterCode(waterColor), 0.3f);
            }
        }
        
        WaterColor Mix(WaterColor ingredientFirst, WaterColor ingredientSecond)
        {
            for (int i = 0; i < recipes.Length; i++)
            {
                if (recipes[i].Suitable(ingredientFirst, ingredientSecond))
                {
                    if (recipes[i].playSound)
                    {
                        Game.Managers.AudioManager.Instance.PlaySound("Cauldron");
                    }
                    return recipes[i].result;
                }
            }

            return WaterColor.White;
        }
    }
}

namespace Game.Levels.Level030
{
    using UnityEngine.EventSystems;
    using DG.Tweening;
    
    public class Level030Chain : Game.Behaviours.CacheBehaviour, IPointerClickHandler
    {
        public Level030Controller controller;

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            Game.Managers.AudioManager.Instance.PlaySound("Chain");

            _collider2D.enabled = false;
            
            _transform
                .DOPunchPosition(Vector3.down, 0.4f, 0, 0.2f)
                .OnComplete(() =>
                {
                    _collider2D.enabled = true;
                    controller.ApplyInput();
                });
        }
    }

    public class Level030Controller : MonoBehaviour
    {
        public enum PuzzleColor
        {
            Red,
            Blue,
            Purple,
            None
        }

        [System.Serializable]
        public class GemData
        {
            public SpriteRenderer gem;
            public Sprite color;
        }

        [System.Serializable]
        public class StepData
        {
            public GemData[] gems;
            public int[] requirements;

            public void ShowGems()
            {
                for (int i = 0; i < gems.Length; i++)
                {
                    gems[i].gem.sprite = gems[i].color;
                }
            }

            public bool CheckInput(int[] input)
            {
                for (int i = 0; i < requirements.Length; i++)
                {
                    if (requirements[i] != input[i])
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        public Collider2D chainCollider;
        
        public StepData[] puzzleSteps;
        public SpriteRenderer[] gems;
        public SpriteRenderer[] indicators;

        public Sprite whiteColorSprite;
        public Sprite indicatorOn;
        public Sprite indicatorOff;

        private int _currentStep;
        private int[] _currenInput = new int[3] { 0, 0, 0 };
        private PuzzleColor _performedColor = PuzzleColor.None;

        private void Start()
        {
            UpdateState();
        }

        public PuzzleColor GetPerformedColor()
        {
            return _performedColor;
        }
        
        public void UpdateState()
        {
            for (int i = 0; i < gems.Length; i++)
            {
                gems[i].sprite = whiteColorSprite;
            }
            
            if (_currentStep < puzzleSteps.Length)
            {
                puzzleSteps[_currentStep].ShowGems();
            }

            for (int i = 0; i < indicators.Length; i++)
            {
                if (i < _currentStep)
                {
                    indicators[i].sprite = indicatorOn;
                }
                else
                {
                    indicators[i].sprite = indicatorOff;
                }
            }
        }

        public void PerformColor(PuzzleColor color)
        {
            if (_performedColor == PuzzleColor.None)
            {
                _performedColor = color;
            }
            else
            {
                _performedColor = PuzzleColor.Purple;
            }
        }

        public void EnterColor()
        {
            if (_performedColor != PuzzleColor.None)
            {
                _currenInput[(int)_performedColor]++;
                _performedColor = PuzzleColor.None;
            }
        }

        public void ApplyInput()
        {
            if (puzzleSteps[_currentStep].CheckInput(_currenInput))
            {
                _currentStep++;
                UpdateState();
                
                Game.Managers.AudioManager.Instance.PlaySound("Success");
                
                if (_currentStep >= puzzleSteps.Length)
                {
                    chainCollider.enabled = false;
                    
                    Game.Managers.AudioManager.Instance.PlaySound("OpenDoors");
                    Game.Managers.GameManager.Instance.CompleteLevel();
                }
            }
            else
            {
                Game.Managers.AudioManager.Instance.PlaySound("Error");
                _currentStep = 0;
                UpdateState();
            }
            
            for (int i = 0; i < _currenInput.Length; i++)
            {
                _currenInput[i] = 0;
            }
        }
    }
}

namespace Game.Levels.Level030
{
    using UnityEngine.EventSystems;
    using DG.Tweening;
    
    public class Level030StoneButton : Game.Behaviours.CacheBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public Vector3 downPosition;
        public Vector3 upPosition;
        public Level030Controller.PuzzleColor color;
        public Level030Controller controller;

        public void OnPointerDown(PointerEventData eventData)
        {
            if (controller.GetPerformedColor() == Level030Controller.PuzzleColor.None)
            {
                Game.Managers.AudioManager.Instance.PlaySound("Button");
            }
            
            DG.Tweening.DOTween.Kill(_transform);
            _transform.DOLocalMoveY(downPosition.y, 0.13f);
            controller.PerformColor(color);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            DG.Tweening.DOTween.Kill(_transform);
            _transform.DOLocalMoveY(upPosition.y, 0.13f);
            controller.EnterColor();
        }
    }
}

namespace Game.Levels.Level031
{
    using System.Collections;
    using UnityEngine.EventSystems;
    using DG.Tweening;
    
    public class Level031BlackKey : MonoBehaviour, IPointerClickHandler
    {
        public Animator scorpionAnimator;
        
        public Game.Components.Entity entity;
        
        public SpriteRenderer vaseRenderer;
        public SpriteRenderer shadowRenderer;
        
        public Transform vaseTransform;
        public Transform shadowTransform;

        public Collider2D vaseCollider;

        private Transform _transform;
        private Collider2D _collder;
	
        private void Start()
        {
            _transform = transform;
            _collder = GetComponent<Collider2D>();
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            UI.Inventory.UICell cell = Managers.UIManager.Instance.GetInventoryController().SelectedCell();

            if (cell != null && entity.Equals(cell.GetEntity()))
            {
                entity.Use(true);
                
                _collder.enabled = false;

                vaseTransform.gameObject.SetActive(true);
                shadowTransform.gameObject.SetActive(true);

                vaseRenderer.DOFade(1.0f, 0.4f);
                vaseTransform
                    .DOLocalMoveY(vaseTransform.localPosition.y - 0.7f, 0.4f)
                    .OnComplete(() =>
                        {
                            _transform.SetParent(vaseTransform);
                            shadowTransform.SetParent(vaseTransform);

                            vaseCollider.enabled = true;
                            
                            Managers.AudioManager.Instance.PlaySound("Place");
                        }
                    );

                shadowRenderer.DOFade(1.0f, 1.0f);

                enabled = false;
            }
            else
            {
		        Managers.AudioManager.Instance.PlaySound("Snake");
                scorpionAnimator.SetTrigger("Attack");
            }
        }
    }
    
    
    public class Level031Controller : MonoBehaviour
    {
        public Level031Lock[] locks;

        private bool _isCompleted = false;

        public void CheckPuzzle()
        {
            if (!_isCompleted)
            {
                for (int i = 0; i < locks.Length; i++)
                {
                    if(!locks[i].Active())
                    {
                        return;
                    }
                }

                _isCompleted = true;

                locks[0].GetTransform()
                    .DOLocalMoveX(locks[0].GetTransform().localPosition.x - 0.2f, 0.5f)
                    .SetEase(Ease.InExpo)
                    .SetDelay(0.0f)
                    .OnStart(() => { Managers.AudioManager.Instance.PlaySound("Creak"); })
                    .SetEase(Ease.InExpo);
                
                locks[1].GetTransform()
                    .DOLocalMoveX(locks[1].GetTransform().localPosition.x + 0.2f, 0.5f)
                    .SetEase(Ease.InExpo)
                    .SetDelay(0.7f)
                    .OnStart(() => { Managers.AudioManager.Instance.PlaySound("Creak"); })
                    .SetEase(Ease.InExpo);
                
                locks[2].GetTransform()
                    .DOLocalMoveX(locks[2].GetTransform().localPosition.x - 0.2f, 0.5f)
                    .SetEase(Ease.InExpo)
                    .SetDelay(1.4f)
                    .OnStart(() => { Managers.AudioManager.Instance.PlaySound("Creak"); })
                    .OnComplete(() =>StartCoroutine(CompleteLevel()))
                    .SetEase(Ease.InExpo);
            }
        }

        IEnumerator CompleteLevel()
        {
            yield return new WaitForSeconds(0.7f);
            
            Managers.AudioManager.Instance.PlaySound("OpenDoors");
            Game.Managers.GameManager.Instance.CompleteLevel();
        }
    }
    
    public class Level031Lock : Game.Behaviours.EntityBehaviour
    {
        public SpriteRenderer keyRenderer;
        public Transform keyTransform;
        public Level031Controller controller;

        private bool _activated = false;

        public Transform GetTransform()
        {
            return _transform;
        }

        public override void OnEntityUsed()
        {
            _activated = true;
            
            keyRenderer.DOFade(1, 0.5f);
            keyTransform
                .DOScale(Vector3.one, 1.0f)
                .SetEase(Ease.OutBack)
                .OnComplete(() =>
                {
                    Managers.AudioManager.Instance.PlaySound("PlaceKey");
                    controller.CheckPuzzle();
                });
        }

        public bool Active()
        {
            return _activated;
        }
    }


    public class Level031Vase : MonoBehaviour, IPointerClickHandler
    {
        private Levels.Level017.Level017Rock _dragBehaviour;
        private SpriteRenderer _renderer;
        private Transform _transform;

        public Transform shadowTransform;
        public Transform keyTransform;

        public SpriteRenderer shadowRenderer;
        public Collider2D keyCollider;
        public Game.Components.Entity keyEntity;

        void Start()
        {
            _dragBehaviour = GetComponent<Levels.Level017.Level017Rock>();
            _renderer = GetComponent<SpriteRenderer>();
            _transform = transform;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (_dragBehaviour.GetHorizontalPosition().Equals(Game.Behaviours.DragBehaviour.Position.Right))
            {
                _dragBehaviour.enabled = false;
                
                shadowTransform.SetParent(_transform.parent);
                keyTransform.SetParent(_transform.parent);

                _renderer.DOFade(0f, 1.0f);
                shadowRenderer
                    .DOFade(0.0f, 1.0f)
                    .OnComplete(() => shadowRenderer.gameObject.SetActive(false));
                
                _transform
                    .DOLocalMoveY(_transform.localPosition.y + 0.7f, 1.0f)
                    .OnComplete(() =>
                    {
                        keyCollider.enabled = true;
                        keyEntity.enabled = true;
                        gameObject.SetActive(false);
                    });

                Managers.AudioManager.Instance.PlaySound("Wind");
            }
        }
    }
}

namespace Game.Levels.Level032
{
    using DG.Tweening;

    public class Level032Gear : Game.Behaviours.DragBehaviour
    {
        public Transform gear;
        public Transform gearShadow;
        public Transform gateGear;
        public Transform gate;
        
        private bool _levelComplete = false;
        
        private Game.Managers.AudioManager.SoundController _rotateSoundController;
        private Game.Managers.AudioManager.SoundController _gateSoundController;

        public override void Start()
        {
            base.Start();
            
            _gateSoundController = Game.Managers.AudioManager.Instance.PerformSoundController("Gate");
            if (_gateSoundController != null)
            {
                _gateSoundController.SetPlayOnMove(true);
            }
            
            _rotateSoundController = Game.Managers.AudioManager.Instance.PerformSoundController("Rotate");
            if (_rotateSoundController != null)
            {
                _rotateSoundController.SetPlayOnMove(true);
            }
        }

        public void RotateGear()
        {
            if (!_levelComplete)
            {
                gear.Rotate(Vector3.forward, 30f * Time.deltaTime);
                gearShadow.Rotate(Vector3.forward, 30f * Time.deltaTime);

                if (GetVerticalPosition().Equals(Position.Top))
                {
                    gateGear.Rotate(Vector3.forward, -30f * Time.deltaTime);

                    gate.Translate(Vector3.up * Time.deltaTime);
                    
                    _gateSoundController.SetMoveSpeed(1f);
                    
                    if (gate.localPosition.y >= 4.8f)
                    {
                        _levelComplete = true;
                        
                        _gateSoundController.SetMoveSpeed(-10f);
                        
                        Game.Managers.AudioManager.Instance.PlaySound("OpenDoors");
                        Game.Managers.GameManager.Instance.CompleteLevel();
                    }
                }
                
                _rotateSoundController.SetMoveSpeed(1f);
            }
        }

        public void Stop()
        {
            Game.Managers.AudioManager.Instance.PlaySound("StopRotation");
            
            _rotateSoundController.SetMoveSpeed(-10f);
            _gateSoundController.SetMoveSpeed(-10f);
        }

        public void DropGate()
        {
            if (!_levelComplete)
            {
                gate.DOLocalMoveY(0, 0.3f).SetEase(DG.Tweening.Ease.InExpo);
            }
        }

        public override void OnPointerUpEvent()
        {
            enabled = false;
            _transform.DOLocalMoveY(verticalLimits.x, 0.3f).OnComplete(() => { enabled = true; });
        }

        public override void OnPointerDownEvent()
        {
            
        }

        public override void OnDragEvent()
        {
            
        }
    }
    
    public class Level032Handle : Game.Behaviours.RotateBehaviour
    {
        public Level032Power powerController;
        
        public override void OnPointerDownEvent()
        {
            powerController.Stop();
        }

        public override void OnPointerUpEvent()
        {
            powerController.Activate();
        }

        public override void OnRotateEvent()
        {
            powerController.Refill(0.5f * Time.deltaTime);
        }
    }

    public class Level032Power : Game.Behaviours.CacheBehaviour
    {
        public Level032Gear gear;
        public Vector3 minPosition;
        public Vector3 maxPosition;

        private float _currentValue = 0f;

        private bool spendPower = false;
        
        public override void Start()
        {
            base.Start();
            
            minPosition = _transform.localPosition;
        }

        public void Activate()
        {
            _transform
                .DOLocalMove(minPosition, 8 * _currentValue)
                .OnUpdate(() =>
                {
                    _currentValue = (_transform.localPosition.y - minPosition.y) / (maxPosition.y - minPosition.y);

                    gear.RotateGear();
                    OnValueChanged();
                })
                .OnComplete(() =>
                {
                    gear.Stop();
                    gear.DropGate();
                });
        }

        public void Stop()
        {
            gear.Stop();
            
            _transform.DOKill();
        }

        void OnValueChanged()
        {
            _transform.localPosition = Vector3.Lerp(minPosition, maxPosition, _currentValue);
        }

        public void Refill(float value)
        {
            _currentValue = Mathf.Clamp(_currentValue + value, 0f, 1f);
            OnValueChanged();
        }
    }
}

namespace Game.Levels.Level033
{
    using UnityEngine.EventSystems;
    using DG.Tweening;
    
    public class Level033Button : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public Level033Signal signal;
        public Level033Signal.Direction direction;

        private bool _hold;

        private Game.Managers.AudioManager.SoundController _tuneSoundController;

        void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
        {
            _hold = true;
            
            _tuneSoundController.SetMoveSpeed(1f);
        }

        void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
        {
            _hold = false;
            
            _tuneSoundController.SetMoveSpeed(0f);
        }

        void Start()
        {
            _tuneSoundController = Game.Managers.AudioManager.Instance.PerformSoundController("Tune");
            if (_tuneSoundController != null)
            {
                _tuneSoundController.SetPlayOnMove(true);
            }
        }

        private void Update()
        {
            if (_hold)
            {
                signal.Tune(direction);
            }
        }
    }

    public class Level033Signal : Game.Behaviours.CacheBehaviour
    {
        public enum Direction
        {
            Left,
            Right
        }

        public float requiredPosition;
        public float borderLeft;
        public float borderRight;
        public Level033Controller controller;

        private Vector3 _localPosition;

        public void Tune(Direction direction)
        {
            _localPosition = _transform.localPosition;

            float speed = 1f;
            if (direction.Equals(Direction.Left))
            {
                speed *= -1;
            }

            _localPosition.x = Mathf.Clamp(_localPosition.x + speed * Time.deltaTime, borderLeft, borderRight);

            _transform.localPosition = _localPosition;
            
            controller.Check();
        }

        public bool Valid()
        {
            return _transform.localPosition.x < requiredPosition + 0.05f &&
                   _transform.localPosition.x > requiredPosition - 0.05f;
        }
    }

    public class Level033Controller : Game.Behaviours.CacheBehaviour
    {
        public Level033Signal[] signals;
        public Level033Button[] buttons;
        
        public void Check()
        {
            for (int i = 0; i < signals.Length; i++)
            {
                if (!signals[i].Valid())
                {
                    return;
                }
            }

            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].enabled = false;
            }
            
            Game.Managers.AudioManager.Instance.PlaySound("Complete");
            
            _transform.DOScale(Vector3.one * 0.9f, 1f).SetEase(DG.Tweening.Ease.OutExpo);
            _transform.DOLocalMoveY(-5f, 1f).OnComplete(() =>
            {
                Game.Managers.AudioManager.Instance.PlaySound("OpenDoors");
                Game.Managers.GameManager.Instance.CompleteLevel();
            });
        }
    }
}

namespace Game.Levels.Level034
{
    using DG.Tweening;

    public class Level034Wheel : Game.Behaviours.RotateBehaviour
    {
        public float[] requiredAngles;
        public float[] pointerPositions;
        public Transform pointerTransform;
        
        private int _currentAngleIndex = 0;

        private float _angle;
        private float _previousAngle;
        
        public override void OnPointerDownEvent()
        {
            _angle = 0f;
            _previousAngle = _transform.localRotation.eulerAngles.z;
        }

        public override void OnPointerUpEvent()
        {
            float difference = Mathf.Abs(_angle - requiredAngles[_currentAngleIndex]);

            _collider2D.enabled = false;

            if (difference <= 10f)
            {
                _currentAngleIndex++;
                
                Game.Managers.AudioManager.Instance.PlaySound("Latch");
                
                if (_currentAngleIndex >= requiredAngles.Length)
                {
                    enabled = false;
                    
                    Game.Managers.AudioManager.Instance.PlaySound("OpenDoors");
                    Game.Managers.GameManager.Instance.CompleteLevel();
                }
                else
                {
                    pointerTransform.DOLocalMoveX(pointerPositions[_currentAngleIndex], 1f);
                }
            }

            float time = 1f - Mathf.DeltaAngle(0f, _transform.localRotation.eulerAngles.z)/ 360f;
            _transform.DOLocalRotate(Vector3.zero, time).OnComplete(() => _collider2D.enabled = enabled);
        } 

        public override void OnRotateEvent()
        {
            _angle += Mathf.DeltaAngle(_transform.localRotation.eulerAngles.z, _previousAngle);
            _previousAngle = _transform.localRotation.eulerAngles.z;
        }
    }
}

namespace Game.Levels.Level035
{
    using DG.Tweening;

    public class Level035Ball : Game.Behaviours.DragBehaviour
    {
        public Position requiredPosition;
        public Level035Controller controller;

        private float zeroPositionX = 0.02549362f;
        
        public override void OnPointerUpEvent()
        {
            Game.Managers.AudioManager.Instance.PlaySound("Switch");
            
            float differece = _transform.localPosition.x - zeroPositionX;

            if (differece < -0.3f)
            {
                _transform.DOLocalMoveX(-0.603f, 0.3f).OnComplete(Check);
            }
            else
            {
                if (differece > 0.3f)
                {
                    _transform.DOLocalMoveX(0.654f, 0.3f).OnComplete(Check);
                }
                else
                {
                    _transform.DOLocalMoveX(zeroPositionX, 0.3f).OnComplete(Check);
                }
            }
        }

        public override void OnPointerDownEvent()
        {
            DG.Tweening.DOTween.Kill(_transform);
        }

        void Check()
        {
            controller.CheckCombination();
        }

        public void TurnOff()
        {
            _collider2D.enabled = false;
        }

        public bool Valid()
        {
            return GetHorizontalPosition().Equals(requiredPosition);
        }
    }

    public class Level035Controller : MonoBehaviour
    {
        public Level035Ball[] balls;
        
        public void CheckCombination()
        {
            for (int i = 0; i < balls.Length; i++)
            {
                if (!balls[i].Valid())
                {
                    return;
                }
            }
            
            for (int i = 0; i < balls.Length; i++)
            {
                balls[i].TurnOff();
            }
            
            Game.Managers.AudioManager.Instance.PlaySound("OpenDoors");
            Game.Managers.GameManager.Instance.CompleteLevel();
        }
    }
}
