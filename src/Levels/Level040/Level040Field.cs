/*
 * Collects the board's cells from this object's children and recomputes power after each item
 * move. BuildPowerLine resets every non-source cell and spreads power from each AlwaysTurnedOn
 * cell through matching item openings. It then shows the lit cells, and once CellsConnected passes
 * it locks the items, moves the board away and completes the level. ConnectCell both marks cells
 * and counts the source connections it reaches.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Levels.Level040
{
    public class Level040Field : MonoBehaviour
    {
        readonly int COLUMNS = 7;
        readonly int ROWS = 7;

        public Collider2D[] itemsColliders;
        public SpriteRenderer shadowRenderer;

        private List<Level040Cell> _cells;
        
        private void Awake()
        {
            _cells = new List<Level040Cell>();

            // Получаем массив все ячеек
            for (int i = 0; i < transform.childCount; i++)
            {
                // Only direct children that carry a Level040Cell are collected, in hierarchy
                // order.
                Level040Cell cell = transform.GetChild(i).GetComponent<Level040Cell>();
                if (cell != null)
                    _cells.Add(cell);
            }

            // Shows the power states set on the cells before any item moves.
            UpdateCellState();
        }

        public List<Level040Cell> GetCells()
        {
            return _cells;
        }

        public Level040Cell FindNearestCell(Vector2 itemPosition)
        {
            for (int i = 0; i < _cells.Count; i++)
            {
                // Returns the first cell in child order within 0.395 world units, not strictly the
                // nearest one, or null when no cell is that close.
                if (Vector2.Distance(itemPosition, _cells[i].transform.position) <= 0.395f)
                {
                    return _cells[i];
                }
            }
            return null;
        }

        public void UpdateCellState()
        {
            for (int i = 0; i < _cells.Count; i++)
            {
                _cells[i].TurnOff();
                // Every cell is hidden first, then only lit and source cells are shown again.
                if (_cells[i].state.Equals(Level040Cell.PowerState.AlwaysTurnedOn) || _cells[i].state.Equals(Level040Cell.PowerState.TurnedOn))
                {
                    _cells[i].TurnOn();
                }
            }
        }

        public void BuildPowerLine()
        {
            // Выключаем ячейки которые были включены
            for (int i = 0; i < _cells.Count; i++)
                if (!_cells[i].state.Equals(Level040Cell.PowerState.AlwaysTurnedOn))
                    _cells[i].state = Level040Cell.PowerState.TurnedOff;

            // Находим ячеки которые всегда включены и запускаем обход линий от них
            for (int i = 0; i < _cells.Count; i++)
                if (_cells[i].state.Equals(Level040Cell.PowerState.AlwaysTurnedOn))
                    ConnectCell(_cells[i]);

            // Display is refreshed here, before CellsConnected rewrites the states, so what is lit
            // reflects the flood from all sources together.
            UpdateCellState();

            if (CellsConnected())
            {
                // Item colliders are turned off so nothing can be dragged once solved.
                for (int j = 0; j < itemsColliders.Length; j++)
                {
                    itemsColliders[j].enabled = false;
                }
                AudioManager.Instance.PlaySound("Unlock");
                // Both tweens wait one second. The board then rises 15 units and the shadow fades
                // over half a second, and the level completes when the board tween ends.
                transform.DOLocalMoveY(15f, 0.5f).OnComplete(() => 
                {
                    AudioManager.Instance.PlaySound("OpenDoors");
                    GameManager.Instance.CompleteLevel();
                }).SetEase(Ease.InExpo).SetDelay(1f);
                shadowRenderer.DOFade(0f, 0.5f).OnComplete(() => 
                {
                    shadowRenderer.gameObject.SetActive(false);
                }).SetEase(Ease.InExpo).SetDelay(1f);
            }
            
        }

        // Метод соединения всех возможных блоков
        public int ConnectCell(Level040Cell cell)
        {
            // A depth-first walk. For each side the item opens, a linked neighbour whose item
            // opens back is marked TurnedOn before it is visited, so no cell is walked twice. A
            // source neighbour adds one instead. For example, source A connects to cell B, which
            // connects to source C: B sees A and C and returns 2. A cell without an item returns
            // 0.
            int count = 0;

            // Если ячейка не содержит блок то ничего не делаем
            if (!cell.GetItem())
                return count;

            for (int i = 0; i < cell.GetItem().openedDirections.Length; i++)
            {
                // The link is chosen by the opened direction, and the neighbour's CanConnect
                // checks its item opens on the opposite side.
                if (cell.links[(int)cell.GetItem().openedDirections[i]] != null)
                    if (cell.links[(int)cell.GetItem().openedDirections[i]].CanConnect(cell.GetItem().openedDirections[i]))
                    {
                        if (cell.links[(int)cell.GetItem().openedDirections[i]].state.Equals(Level040Cell.PowerState.TurnedOff))
                        {
                            cell.links[(int)cell.GetItem().openedDirections[i]].state = Level040Cell.PowerState.TurnedOn;
                            count += ConnectCell(cell.links[(int)cell.GetItem().openedDirections[i]]);
                        }
                        else if (cell.links[(int)cell.GetItem().openedDirections[i]].state.Equals(Level040Cell.PowerState.AlwaysTurnedOn))
                        {
                            count++;
                        }
                    }
            }
            
            return count;
        }

        public bool CellsConnected()
        {
            // Each source in turn resets all other cells and runs the walk from that source alone.
            // Every source needs at least four source connections, so a walk returning 3 fails.
            // With no sources the result is true. Afterwards the states hold only the last walk.
            for (int i = 0; i < _cells.Count; i++)
            {
                if (_cells[i].state.Equals(Level040Cell.PowerState.AlwaysTurnedOn))
                {
                    for (int j = 0; j < _cells.Count; j++)
                    {
                        if (!_cells[j].state.Equals(Level040Cell.PowerState.AlwaysTurnedOn))
                        {
                            _cells[j].state = Level040Cell.PowerState.TurnedOff;
                        }
                    }
                    int cnt = ConnectCell(_cells[i]);
                    if (cnt < 4) return false;
                }
            }
            return true;
        }
    }
}
