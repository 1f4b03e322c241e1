/*
 * Drives the level flow through events from EventsManager: load, restart, skip, complete and leave
 * requests all end in OnLoadLevel or CloseCurrentLevel. A load first closes the UI gates. Only
 * inside the gates' completion callback does it tear down the old level and start the
 * LoadLevelTask coroutine, which instantiates the level prefab, attaches a corridor and unlocks
 * the gates. Level ids are 1-based and map to list index id - 1, and GetLevelData, LoadNextLevel
 * and ContinuePlaying all rely on that mapping. The current LevelController is the state every
 * handler shares.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Game.Components;
using Game.UI.Inventory;
using Game.Data;


namespace Game.Managers {
    public class GameManager : MonoBehaviour {
        private static readonly String PREFERENCES_DATA_PATH = "/Data.dat";

        private static GameManager _instance = null;
        /// <summary>
        /// Finds the scene's GameManager lazily on first access. Awake also claims the slot if it
        /// is empty, so whichever runs first fixes the instance and a second GameManager never
        /// replaces it.
        /// </summary>
        public static GameManager Instance { get {

            if (_instance == null) {

                _instance = (GameManager) FindObjectOfType(typeof(GameManager));
            }

            return _instance;
        }}

        public Corridor corridorPrefab;
        public int maxLevelId = 0;
        public LevelController.PortalTransformData[] portalsData;
        [HideInInspector]
        public List<LevelData> levels;

        private LevelController _currentLevelController = null;

        private PreferencesData _preferences;

        /// <summary>
        /// Level and preference data are loaded before this object's OnEnable subscribes the event
        /// handlers that use them.
        /// </summary>
        private void Awake() {

            if (_instance == null) {

                _instance = this;
            }

            LoadData();
        }

        private void OnEnable() {
            EventsManager.Instance.AddListener<PickupEntityEvent>(OnEntityPickup);
            EventsManager.Instance.AddListener<LoadLevelEvent>(OnLoadLevel);
            EventsManager.Instance.AddListener<LeaveLevelEvent>(OnLeaveLevel);
            EventsManager.Instance.AddListener<SkipLevelEvent>(OnSkipLevel);
            EventsManager.Instance.AddListener<CompleteLevelEvent>(OnCompleteLevel);
            EventsManager.Instance.AddListener<RestartLevelEvent>(OnRestartLevel);
        }

        private void LoadData() {
            // Clamps maxLevelId so the loop below never indexes past the list; for example, 120
            // with 100 levels becomes 100.
            if (maxLevelId > levels.Count) {
                Debug.LogError("Max level id can't be more than levels count");
                maxLevelId = levels.Count;
            }
            // Ids come from list position, so list order defines level numbering: levels[0]
            // becomes id 1. Entries past maxLevelId keep their serialized id and are not loaded.
            for (int i = 0; i < maxLevelId; ++i) {
                levels[i].id = (i + 1);
                levels[i].Load();
            }
            _preferences = new PreferencesData();
            _preferences.Load();
        }

        public PreferencesData GetPreferencesData() {
            return _preferences;
        }

        /// <summary>
        /// Maps a 1-based id to its slot, so id 3 returns levels[2]. An id past the end yields a
        /// new LevelData that holds only that id and is not stored in the list, so changes to it
        /// are not kept here.
        /// </summary>
        public LevelData GetLevelData(int id) {
            if (id <= levels.Count) {
                return levels[id - 1];
            }
            return new LevelData{id = id};
        }

        /// <summary>
        /// PlayerPrefs.Save writes pending preference changes to disk now rather than only when the
        /// application quits.
        /// </summary>
        public void ApplyDataChanges() {
            PlayerPrefs.Save();
        }

        private void OnEntityPickup(PickupEntityEvent eventData) {
            // If the inventory has no free cell, the picked-up entity is not pushed anywhere.
            UICell cell = UIManager.Instance.GetInventoryController().GetFreeCell();
            if (cell != null) {
                cell.PushEntity(eventData.entity, eventData.silent);
            }
        }

        /// <summary>
        /// Logs an analytics event with the id zero-padded to three digits (id 7 becomes "007"),
        /// then reloads the same LevelData through the normal load path.
        /// </summary>
        private void OnRestartLevel(RestartLevelEvent eventData) {
            TORVONO.SingletonCrossSceneAutoCreate<TORVONO.FlurryAnalytics>.Instance.LogEventWithParameters("LevelRestart", new Dictionary<string, string>() {
                {"id", String.Format("{0:D3}", _currentLevelController.GetLevelData().id)}
            });
            OnLoadLevel(new LoadLevelEvent{
                level = _currentLevelController.GetLevelData()
            });
        }

        private void OnSkipLevel(SkipLevelEvent eventData) {
            TORVONO.SingletonCrossSceneAutoCreate<TORVONO.FlurryAnalytics>.Instance.LogEventWithParameters("LevelSkip", new Dictionary<string, string>() {
                {"id", String.Format("{0:D3}", _currentLevelController.GetLevelData().id)}
            });
            // Unlocks the following level before moving on, so a skipped level still opens its
            // successor without being completed.
            GetLevelData(_currentLevelController.GetLevelData().id + 1).Open();
            // Passing true marks the load as a skip, which makes OnLoadLevel show a rewarded
            // video.
            LoadNextLevel(true);
        }

        private void OnCompleteLevel(CompleteLevelEvent eventData) {
            LoadNextLevel(false);
        }

        private void OnLeaveLevel(LeaveLevelEvent eventData) {
            UIManager.Instance.SwitchScreen(UI.UIScreen.Type.Menu);
            CloseCurrentLevel();
        }

        /// <summary>
        /// Because ids are 1-based, levels[currentId] is the level after the current one. With
        /// currentId 4 and maxLevelId 10 it loads levels[4], which is id 5. When currentId reaches
        /// maxLevelId, the last-level dialog is shown instead.
        /// </summary>
        private void LoadNextLevel(Boolean skip) {
            int currentId = _currentLevelController.GetLevelData().id;
            if (currentId < maxLevelId) {
                var levelData = levels[currentId];
                OnLoadLevel(new LoadLevelEvent{
                    level = levelData,
                    skip = skip
                });
            } else {
                UIManager.Instance.ShowDialog(UI.UIDialog.Type.LastLevel);
            }
        }

        private void OnLoadLevel(LoadLevelEvent eventData) {
            // All teardown runs in the gates' close callback, so the dialog, inventory and old
            // level go away while the gates cover the view, and the new level starts loading only
            // after that cleanup.
            UIManager.Instance.GetGates().Close(() => {
                UIManager.Instance.HideDialog(null, true);
                UIManager.Instance.ResetInventory();
                CloseCurrentLevel();
                if (eventData.skip) {
                    AdsManager.Instance.ShowRewardedVideo();
                }
                StartCoroutine(LoadLevelTask(eventData.level));
            });
        }

        private IEnumerator LoadLevelTask(LevelData level) {
            ResourceRequest request = Resources.LoadAsync(level.path);
            // Waits for the asynchronous Resources load to finish before the asset is
            // instantiated.
            yield return request;
            
            var levelContainer = (GameObject) Instantiate(request.asset);
            levelContainer.transform.position = Vector3.up * 1.4f;
            _currentLevelController = levelContainer.GetComponent<LevelController>();
            if (_currentLevelController == null) {
                Debug.LogError("LevelController component is required!");
            }
            _currentLevelController.SetLevelData(level);

            // Portal placement is picked by the level's type and handed to the controller together
            // with a new corridor instance.
            LevelController.PortalTransformData portalData = GetPortalTransformData(_currentLevelController.type);
            var corridor = Instantiate(corridorPrefab);
            _currentLevelController.SetCorridor(corridor, portalData);

            // Runs after CloseCurrentLevel destroyed the previous level, so assets only that level
            // used can be released and their memory reclaimed before play resumes.
            Resources.UnloadUnusedAssets();
            GC.Collect();

            UIManager.Instance.SwitchScreen(UI.UIScreen.Type.Game);
            UIManager.Instance.GetGates().Unlock();

            // Interstitials appear only on ids above 10 that are multiples of 10 (20, 30 and so
            // on); id 10 shows none.
            if (_currentLevelController.GetLevelData().id > 10 && _currentLevelController.GetLevelData().id % 10 == 0) {
                AdsManager.Instance.ShowInterstitial();
            }

            // The rate dialog opens when the loaded level's id matches the stored rateLevel and
            // the player has not rated yet.
            if (_preferences.rateLevel == _currentLevelController.GetLevelData().id && !_preferences.rated) {
                UIManager.Instance.ShowDialog(UI.UIDialog.Type.Rate);
            }
        }

        /// <summary>
        /// Does nothing when no level is loaded. Otherwise it destroys the level object and clears
        /// the reference, so later handlers see no current level, then lets AudioManager drop
        /// sounds no longer linked.
        /// </summary>
        private void CloseCurrentLevel() {
            if (_currentLevelController != null) {
                Destroy(_currentLevelController.gameObject);
                _currentLevelController = null;

                AudioManager.Instance.UnlinkUnusedSounds();
            }
        }

        /// <summary>
        /// Returns the first entry whose levelType matches, or null when portalsData has no entry
        /// for that type.
        /// </summary>
        private LevelController.PortalTransformData GetPortalTransformData(LevelController.LevelType levelType) {
            for (int i = 0; i < portalsData.Length; ++i) {
                if (levelType == portalsData[i].levelType) {
                    return portalsData[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the first Closed level and loads the one before it, which is the last unlocked
        /// level. With levels 1 to 3 open and 4 closed, it loads levels[2], id 3. When none of the
        /// first maxLevelId levels is closed, the last-level dialog appears.
        /// </summary>
        public void ContinuePlaying() {
            for (int i = 0; i < maxLevelId; ++i) {
                if (levels[i].state == LevelData.State.Closed) {
                    OnLoadLevel(new LoadLevelEvent{level=levels[i - 1]});
                    return;
                }
            }
            UIManager.Instance.ShowDialog(UI.UIDialog.Type.LastLevel);
        }

        /// <summary>
        /// Only logs when no level is loaded. Otherwise it opens the controller with the callback,
        /// marks the level complete, unlocks the next id through GetLevelData, and logs a
        /// completion event with the padded id.
        /// </summary>
        public void CompleteLevel(System.Action callback = null) {
            if (_currentLevelController == null) {
                Debug.Log("Can't complete level (not loaded)");
                return;
            }
            _currentLevelController.Open(callback);
            _currentLevelController.GetLevelData().Complete();
            GetLevelData(_currentLevelController.GetLevelData().id + 1).Open();

            TORVONO.SingletonCrossSceneAutoCreate<TORVONO.FlurryAnalytics>.Instance.LogEventWithParameters("LevelComplete", new Dictionary<string, string>() {
                {"id", String.Format("{0:D3}", _currentLevelController.GetLevelData().id)}
            });
        }

        public LevelController GetCurrentLevelController() {
            return _currentLevelController;
        }
    }
}
