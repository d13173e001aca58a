/*
 * Sets the volume of one effects audio source from the saved "SET_SOUND" preference at startup,
 * and later from "EVENTNAME_SET_SOUND" messages. It also records the starting pitch and a
 * per-level pitch step.
 */
using UnityEngine;
using EvriDor.Managers;

namespace EvriDor.Managers
{
    public class SoundManager_Deprecated : WSingleton<SoundManager_Deprecated>, IMsgReceiver
    {
        public AudioClip[] sfxClips;
        public AudioSource sfxSource;
        public int pitchLevelAmount = 10;
        private DataManager dataManager;
        private GlobalManager glbMgr;
        private float pitchPerLevel;
        private float basePitch;

        // Use this for initialization
        void Start()
        {
            if (glbMgr == null)
            {
                glbMgr = WSingleton<GlobalManager>.Instance;
            }
            if (dataManager == null)
            {
                dataManager = WSingleton<DataManager>.Instance;
            }
            if (PlayerPrefs.HasKey("SET_SOUND"))
            {
                sfxSource.volume = PlayerPrefs.GetFloat("SET_SOUND");
            }
            basePitch = sfxSource.pitch;
            // Splits the span from the starting pitch up to 3 into pitchLevelAmount equal steps; a
            // pitch of 1 with 10 levels gives 0.2 per step.
            pitchPerLevel = (3 - sfxSource.pitch) / pitchLevelAmount;
            InitEventListener();
        }

        void InitEventListener()
        {
            MsgDispatcher.RegisterLogicMsg(this, "EVENTNAME_SET_SOUND", SetSoundVolume);
        }

        void SetSoundVolume(params object[] args)
        {
            foreach (var item in args)
            {
                // Each argument is unboxed as float, so the last one sets the volume, and a boxed
                // value of another type throws.
                sfxSource.volume = (float)item;
            }
        }
    }
}
