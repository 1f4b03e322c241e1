/*
 * Holds a level's id, path and progress state, and keeps the state in PlayerPrefs.
 */
namespace Game.Data {
    using System;
    using UnityEngine;

    [Serializable]
    public class LevelData {

        public int id;
        public string path;
        public State state;

        public void Save() {
            // The key pads id to three digits, e.g. "Level007.State", and stores the enum's
            // position, so reordering State changes what saved values mean.
            PlayerPrefs.SetInt(string.Format("Level{0:D3}.State", id), (int) this.state);
        }
        public void Load() {
            var level001State = 0;
            // When nothing is saved, level 1 starts Opened and every other level starts Closed.
            if (id == 1) {
                level001State = 1;
            }
            state = (State) PlayerPrefs.GetInt(string.Format("Level{0:D3}.State", id), level001State);
        }

        public void Complete() {
            state = State.Completed;
            Save();
        }
        public void Open() {
            if (state == State.Closed) {
                state = State.Opened;
            }
            Save();
        }

        public enum State {
            Closed, Opened, Completed
        }
    }
}
