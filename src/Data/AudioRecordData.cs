/*
 * A named audio clip with a global flag; LevelController.GetSoundByName finds records by name.
 */
namespace Game.Data {
    using System;
    using UnityEngine;

    [Serializable]
    public class AudioRecordData {
        public string name;
        public AudioClip clip;
        public bool global;
    }
}
