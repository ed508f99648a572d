/*
 * Plays background music and pooled one-shot sound effects through one scene instance exposed as
 * ins, which every static method uses. Awake loads the two on/off switches from PlayerPrefs, and
 * Start looks up the Sound spawn pool and starts the menu music; both must have run before any
 * static call. Background music uses one AudioSource, spawned the first time music plays, whose
 * clip is swapped for each track. Each effect is spawned from the pool and tracked in
 * listSoundEffect for pause and resume, and a coroutine returns it to the pool once it stops
 * playing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 声音管理器
/// </summary>
public class SoundManager : MonoBehaviour
{
    private PathologicalGames.SpawnPool pool;
    private string strPoolName = string.Empty;
    private AudioSource audioBack;
    public static SoundManager ins;

    const string strKeySoundBack = "SoundBack";
    const string strKeySoundEffect = "SoundEffect";
    /// <summary>
    /// Static, so the switches outlive any one instance; both default to on when no preference has
    /// been saved.
    /// </summary>
    static bool isSoundOn = true;
    static bool isSoundEffectOn = true;
    List<AudioSource> listSoundEffect = new List<AudioSource>();

    Enum_SoundBack currentBack = Enum_SoundBack.None;

    void Awake()
    {
        ins = this;

        // Preferences are stored as 1 for on and 0 for off; any other stored number reads as off.
        int on = 0;

        if (PlayerPrefs.HasKey(strKeySoundBack))
        {
            on = PlayerPrefs.GetInt(strKeySoundBack);
            isSoundOn = on == 1;
        }

        if (PlayerPrefs.HasKey(strKeySoundEffect))
        {
            on = PlayerPrefs.GetInt(strKeySoundEffect);
            isSoundEffectOn = on == 1;
        }
    }

    void Start()
    {
        // The pool name is the enum member's name and is reused for every later spawn and despawn.
        strPoolName = Enum_PoolName.Sound.ToString();
        pool = PathologicalGames.PoolManager.Pools[strPoolName];
        PlaySoundBack(Enum_SoundBack.Back_Menu);
    }

    void OnDestroy()
    {
        Resources.UnloadUnusedAssets();
    }

    #region 背景音乐
    public static bool soundOn
    {
        get
        {
            return isSoundOn;
        }
        // Saves at once. Switching off stops the track and resets currentBack, so a later
        // PlaySoundBack with the same track plays it again; switching on does not restart music by
        // itself.
        set
        {
            isSoundOn = value;
            PlayerPrefs.SetInt(strKeySoundBack, isSoundOn ? 1: 0);
            PlayerPrefs.Save();
            if (!isSoundOn)
            {
                ins.ClearBackClip();
            }
        }
    }

    /// <summary>
    /// 播放背景音乐
    /// </summary>
    /// <param name="back">背景音乐</param>
    public static void PlaySoundBack(Enum_SoundBack back)
    {
        if (soundOn)
        {
            ins.StartCoroutine(ins.PlayBackMusic(back));
        }
    }

    /// <summary>
    /// Runs as a coroutine, and asking for the track already set does nothing. Yielding a non-null
    /// object only waits one frame, so the spawn and Resources.Load themselves happen
    /// synchronously.
    /// </summary>
    IEnumerator PlayBackMusic(Enum_SoundBack back)
    {
        if (currentBack == back)
        {
            yield break;
        }
        if (audioBack == null)
        {
            var trans = ObjectManager.LoadPrefab(strPoolName, "Back_Music", transform);
            yield return trans;
            if (trans != null)
            {
                audioBack = trans.GetComponent<AudioSource>();
            }
        }
        if (audioBack != null)
        {
            // City music plays at 0.2 and every other track at 0.3; SubSoundBackVolume and
            // AddSoundBackVolume scale from these levels.
            if (back == Enum_SoundBack.Back_City)
            {
                audioBack.volume = 0.2f;
            }
            else
            {
                audioBack.volume = 0.3f;
            }
            // The previous clip is stopped and unloaded first; currentBack is set after this call
            // because ClearBackClip resets it to None.
            ClearBackClip();

            currentBack = back;
            string path = dradevan.Tools.ConstTools.GetPrefabPath(back.ToString(), Enum_PrefabType.Sound);
            AudioClip clip = Resources.Load(path) as AudioClip;
            yield return clip;
            if (clip != null)
            {
                audioBack.clip = clip;
                audioBack.Play();
            }
        }
    }

    public void ClearBackClip()
    {
        currentBack = Enum_SoundBack.None;
        if (audioBack != null)
        {
            if (audioBack.isPlaying)
            {
                audioBack.Stop();
            }
            // Unloads the clip asset while the AudioSource keeps its clip reference until the next
            // track assigns a new one.
            Resources.UnloadAsset(audioBack.clip);
        }
    }
    #endregion

    #region 音效
    public static bool soundEffect
    {
        get
        {
            return isSoundEffectOn;
        }
        set
        {
            isSoundEffectOn = value;
            PlayerPrefs.SetInt(strKeySoundEffect, isSoundEffectOn ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// 播放音效,音效会自动销毁
    /// </summary>
    /// <param name="effect"></param>
    public static void PlayerSoundEffect(Enum_SoundEffect effect)
    {
        if (!soundEffect)
        {
            return;
        }
        // Spawned from the Sound pool with no parent; only spawns that carry an AudioSource are
        // tracked and later despawned.
        Transform trans = ObjectManager.LoadPrefab(ins.strPoolName, effect.ToString());

        if (trans != null)
        {
            AudioSource src = trans.GetComponent<AudioSource>();
            if (src != null)
            {
                ins.listSoundEffect.Add(src);
                ins.StartCoroutine(ins.ListForAudioStop(src));
            }
        }
    }

    IEnumerator ListForAudioStop(AudioSource src)
    {
        // Waits one frame so a source that starts playing on spawn reports isPlaying, then polls
        // each frame; once it stops, the source is untracked and returned to the pool under this
        // object.
        yield return null;
        while (src.isPlaying)
        {
            yield return null;
        }
        ins.listSoundEffect.Remove(src);
        ObjectManager.Destroy(strPoolName, src.transform, transform);
    }
    #endregion

    /// <summary>
    /// 减小背景音乐
    /// </summary>
    public static void SubSoundBackVolume()
    {
        if (ins.audioBack != null)
        {
            // Halving and doubling cancel out, so one Sub then one Add restores the level, e.g.
            // 0.3 to 0.15 and back to 0.3.
            ins.audioBack.volume /= 2f;
        }
    }
    /// <summary>
    /// 增大背景音乐
    /// </summary>
    public static void AddSoundBackVolume()
    {
        if (ins.audioBack != null)
        {
            ins.audioBack.volume *= 2f;
        }
    }

    public static void PauseSoundBack()
    {
        if (ins.audioBack != null)
        {
            ins.audioBack.Pause();
        }
    }
    public static void ResumeSoundBack()
    {
        if (ins.audioBack != null)
        {
            ins.audioBack.Play();
        }
    }
    public static void PauseSoundEffect()
    {
        // Acts on every effect still tracked, that is spawned and not yet seen to have stopped.
        for (int i = ins.listSoundEffect.Count, j = 0; j < i; j++)
        {
            ins.listSoundEffect[j].Pause();
        }
    }
    public static void ResumeSoundEffect()
    {
        for (int i = ins.listSoundEffect.Count, j = 0; j < i; j++)
        {
            ins.listSoundEffect[j].Play();
        }
    }
}
