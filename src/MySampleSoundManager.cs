/*
 * Persistent singleton audio manager. Awake reads inspector GameObjects carrying AudioSources,
 * puts SE clips into a static array and gives each BGM its own AudioSource in a static dictionary
 * keyed by list index. PlayBGM stops every BGM before starting one. Volume fades either step 0.02
 * per frame in Update, driven by the flags FadeBGM sets, or run as a time-based coroutine. SE play
 * through a growing pool of AudioSources, with repeat and overlap throttling. Init must run before
 * any LoadSE, because it allocates the SE array.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Settings object read by the manager: PlayBGM reads IsBGMOn, the toggle methods flip the flags,
/// and Mute is read only in Update, where true freezes every fade.
/// </summary>
[Serializable]
public class MySoundVolume
{
    public float BGM = 1f;
    public float SE = 1f;
    /// <summary>ミュート状態ならtrue</summary>
    // ミュート　→　サウンド自体がオフ
    public bool Mute;
    /// <summary>BGMを流してるならtrue</summary>
    private bool isBGMOn;
    /// <summary>SEを流してるならtrue</summary>
    private bool isSEOn;
    //Muteの初期値
    public MySoundVolume()
    {
        // Repeats the field initializers and switches both channels on, so a new instance plays at
        // full level and unmuted.
        this.BGM = 1f;
        this.SE = 1f;
        this.Mute = false;
        this.isBGMOn = true;
        this.isSEOn = true;
    }
    /// <summary>BGMを流し中ならtrue</summary>
    public bool IsBGMOn
    {
        get{return this.isBGMOn;}
        set{this.isBGMOn = value;}
    }
    /// <summary>SEを流し中ならtrue</summary>
    public bool IsSEOn{
        get{return this.isSEOn;}
        set{this.isSEOn = value;}    
    }
}
public class MySampleSoundManager : SingletonMonoBehaviour<MySampleSoundManager>
{
    /// <summary>
    /// Each entry should carry an AudioSource; its position in the list becomes the BGM or SE
    /// index, and that source's volume becomes the play volume.
    /// </summary>
    public List<GameObject> bgmClip;
    public List<GameObject> seClip;
    
    [HideInInspector]
    public MySoundVolume volume;
    /// <summary>
    /// Current play volume per SE index, copied from seAS in Awake and set to 0 by TurnSEOnOff
    /// while SE is off.
    /// </summary>
    private float[]  seVolume;
    private AudioSource[] seAS;
    private static int SE_MAX = 40;   // SE最大数
    private static int BGM_MAX = 4;   // BGM最大数
    /// <summary>
    /// Static, so loaded BGM sources stay registered across scene loads, keyed by the same index as
    /// bgmClip.
    /// </summary>
    private static Dictionary<int, BGMInfo> BGMInfoDict = new Dictionary<int, BGMInfo>();
    private static AudioClip[] SE;  // SE用インスタンステーブル
    //SEの自動生成用リストの宣言
    public List<AudioSource> seSources;
    // フェードの1フレームあたりの変化量
    private float fadeInTime = 0.02f;
    private float fadeOutTime = 0.02f;
    
    public void Awake()
    {
        // A second manager destroys itself before touching the static tables, so only the first
        // one loads clips.
        if (this != SingletonMonoBehaviour<MySampleSoundManager>.Instance)
        {
            Destroy(this.gameObject);
            return;
        }

        //GameObject MySampleSoundManagerについて
        DontDestroyOnLoad(this.gameObject);

        // インスペクタでのSEとBGMの設定数を受け取り、クリップを事前に読み込んでおく
        Init(seClip.Count, bgmClip.Count);

        seVolume = new float[seClip.Count];
        seAS = new AudioSource[seClip.Count];
        //ボリュームの設定
        for (int i = 0; i < seClip.Count; i++)
        {
            // A null entry leaves its SE slot and its seAS entry null and its volume at 0.
            if (seClip[i] != null)
            {
                seAS[i] = seClip[i].GetComponent<AudioSource>();
                LoadSE(i, seAS[i].clip);
                seVolume[i] = seAS[i].volume;
            }
        }

        for (int i = 0; i < bgmClip.Count; i++)
        {
            if (bgmClip[i] != null)
            {
                // LoadBGM skips keys that already exist, so each BGM index keeps the AudioSource
                // it was first given.
                LoadBGM(i, bgmClip[i].GetComponent<AudioSource>().clip);
            }
        }

        seSources = new List<AudioSource>();
    }

    public void Init()
    {
        // These defaults give an 8-slot SE table.
        int seMax = 8;
        int bgmMax = 2;

        Init(seMax, bgmMax);
    }

    // SEとBGMのハンドルを確保する
    public void Init( int SEMax, int BGMMax)
    {
        // A negative count keeps the previous table; otherwise SE is reallocated, even with no BGM,
        // and every loaded clip is dropped.
        if (SEMax < 0 || BGMMax < 0)
        {
            return;
        }
        SE_MAX = SEMax;
        BGM_MAX = BGMMax;

        SE = new AudioClip[SE_MAX];
    }
    // フェードするために、Updateで処理をしている。
    public void Update() {

        // While muted, fades stop partway and resume from the same volume once Mute is false
        // again.
        if (volume.Mute == false)
        {
            //フェード用
            foreach (KeyValuePair<int, BGMInfo> kvp in BGMInfoDict)
            {
                // Flags are stored as int and compared with the cast enum. Example: fading out
                // from 0.6 steps 0.58, 0.56, and so on, reaching 0 after 30 frames, where it is
                // clamped and set to Idol.
                if (kvp.Value.BGMFadeFlag == (int)BgmFade.Out)
                {
                    kvp.Value.BGMsource.volume -= fadeOutTime;
                    if (kvp.Value.BGMsource.volume <= kvp.Value.BGMFadeVol)
                    {
                        kvp.Value.BGMsource.volume = kvp.Value.BGMFadeVol;
                        // Resets the flag to Idol so the fade ends once it reaches the target
                        // volume.
                        kvp.Value.BGMFadeFlag = (int)BgmFade.Idol; //ここで設定遷移
                    }
                }
                else if (kvp.Value.BGMFadeFlag == (int)BgmFade.In){
                
                    kvp.Value.BGMsource.volume += fadeInTime;
                    if (kvp.Value.BGMsource.volume >= kvp.Value.BGMFadeVol)
                    {
                        kvp.Value.BGMsource.volume = kvp.Value.BGMFadeVol;
                        kvp.Value.BGMFadeFlag = (int)BgmFade.Idol; //ここで設定遷移
                    }
            }
            }
        }
    }

    // BGM読み込み：filename拡張子不要
    public static void LoadBGM(int index, string filename)
    {
        // The path is relative to a Resources folder; if nothing is found the index is still
        // registered, with a null clip.
        if (BGMInfoDict.ContainsKey(index)) // BGMInfoDictにすでにそのインデックスが登録されていたら処理をしない
        {
            return;
        }
        AudioClip bgm = (AudioClip)Resources.Load("Sound/BGM/" + filename);
        LoadBGM(index, bgm);
    }
    // BGM読み込み：AudioClip用
    public static void LoadBGM(int index, AudioClip bgm)
    {
        if (BGMInfoDict.ContainsKey(index)) // BGMInfoDictにすでにそのインデックスが登録されていたら処理をしない
        {
            return;
        }

        // MySampleSoundManagerのインスタンスのGameObjectにAudioSourceを追加する
        var AS =
            MySampleSoundManager.instance.gameObject.AddComponent<AudioSource>();
        AS.loop = true;
        AS.clip = bgm;
        int fadeFlag = (int)BgmFade.Idol;
        // The fade target starts at full volume, with no fade running.
        float fadeVol = 1.0f;
        BGMInfoDict.Add(index, new BGMInfo(AS, fadeFlag, fadeVol, bgm));    // BGMInfoDictに読み込んだBGMを登録
    }

    // BGM再生：loopをオフにすると一度だけ再生
    public void PlayBGM(int index, bool loop = true)
    {
        // Asking for the BGM that is already playing does nothing, so it does not restart; one
        // that ended or was paused plays again.
        if(BGMIndexInPlaying == index && BGMInfoDict[index].BGMsource.isPlaying){
            return;
        }

        // Stops and silences every BGM, so at most one BGM plays after this call.
        StopBGM();
        if (BGMInfoDict.ContainsKey(index))
        {
            BGMInfo bgminfo = BGMInfoDict[index];
            if (volume.IsBGMOn)
            {
                // The level comes from the inspector AudioSource in bgmClip, not from volume.BGM,
                // so the index must also be valid in bgmClip.
                bgminfo.BGMsource.volume = bgmClip[index].GetComponent<AudioSource>().volume;  // ボリュームの設定
            }
            else
            {
                bgminfo.BGMsource.volume = 0f;
            }
            bgminfo.BGMsource.loop = loop;  // ループするかどうか
            bgminfo.BGMsource.Play();       // 再生
            // Recording the index makes a repeat call for a BGM that is still playing do nothing.
            BGMIndexInPlaying = index;
        }
    }
    /// <summary>
    /// BGMIndexInPlaying is left unchanged, so a later PlayBGM for this index finds it not playing
    /// and restarts it through Stop and Play, from the beginning.
    /// </summary>
    public void PauseBGM(int index){
        if (BGMInfoDict.ContainsKey(index))
        {
            BGMInfo bgminfo = BGMInfoDict[index];
            bgminfo.BGMsource.Pause();       // 一時停止
        }
    }

    /// <summary>
    /// -1 means no BGM; PlayBGM sets it and both StopBGM overloads clear it.
    /// </summary>
    public int BGMIndexInPlaying = -1;
    
    //BGMのリニアにフェードする用
        public void FadeBGMTo(float vol, float time, int index = SoundIndex.bgm00_title)
    {
        // The coroutine runs on this component; two calls for the same index run at the same time
        // and pull against each other.
        StartCoroutine(FadingBGM(vol, time, index));
    }
    
    private IEnumerator FadingBGM(float vol, float time, int index)
    {
        // Unlike FadeBGM, an unloaded index is not checked here; the dictionary indexer throws
        // KeyNotFoundException.
        BGMInfo bgm = BGMInfoDict[index];
        // Speed is the distance divided by the time: going from 1.0 to 0.4 over 2 s gives 0.3 per
        // second. A time below Epsilon gives infinite speed, so the first MoveTowards jumps
        // straight to the target.
        float speed = time < Mathf.Epsilon ? float.PositiveInfinity : Mathf.Abs(vol - bgm.BGMsource.volume) / time;
        while (Mathf.Abs(vol - bgm.BGMsource.volume) >= Mathf.Epsilon)
        {
            bgm.BGMsource.volume = Mathf.MoveTowards(
                bgm.BGMsource.volume, vol, speed * Time.deltaTime);
            yield return null;
        }
    }
    
    // フェード開始：flgがOutでフェードアウト、Inでフェードイン、次の呼び出しまで有効
    public void FadeBGM(int index, BgmFade flag, float vol)
    {
        if (BGMInfoDict.ContainsKey(index))
        {
            BGMInfo bgminfo = BGMInfoDict[index];
            // Only the direction and target are recorded; Update moves the volume until it crosses
            // vol and then resets the flag to Idol.
            bgminfo.BGMFadeFlag = (int)flag;
            bgminfo.BGMFadeVol = vol;
        }
    }
    // オーバーロード：フェード方向のみ　ボリュームはOutなら0、Inなら設定中のBGMボリューム
    public void FadeBGM(int index, BgmFade flag)
    {
        if (BGMInfoDict.ContainsKey(index))
        {
            BGMInfo bgminfo = BGMInfoDict[index];
            bgminfo.BGMFadeFlag = (int)flag;
            // Example: Out fades to 0, while In fades to volume.BGM, which is 1 by default.
            bgminfo.BGMFadeVol = (flag == BgmFade.Out) ? 0f : volume.BGM;
        }
    }
    // BGM停止
    public void StopBGM(int index)
    {
        // Cleared even when this index is not the one playing or is not registered.
        BGMIndexInPlaying = -1;
        if (BGMInfoDict.ContainsKey(index))     // BGMInfoDictに指定インデックスが存在するなら行う
        {
            BGMInfo bgminfo = BGMInfoDict[index];   // BGM情報を取得
            // PlayBGM sets the volume again before playing, so zeroing it here does not leave a
            // later play silent.
            bgminfo.BGMsource.volume = 0f;   // ボリュームを0にして対策
            bgminfo.BGMsource.Stop();       // 停止
        }
    }
    // 全てのBGMを停止する
    public void StopBGM()
     {
        BGMIndexInPlaying = -1;
        foreach (int key in BGMInfoDict.Keys)
        {
            BGMInfo bgminfo = BGMInfoDict[key];
            bgminfo.BGMsource.volume = 0f;   // ボリュームを0にして対策
            bgminfo.BGMsource.Stop();
        }

    }
    // BGMのフェードフラグを立てる際に便利
    public enum BgmFade
    {
        /// <summary>
        /// BGMFadeFlag stores these as int, so Idol=0, Out=1 and In=2 must keep this order.
        /// </summary>
        Idol,
        Out,
        In
    }


    public static void LoadSE(int index, string filename)
    {
        // The index must fall inside the array that Init allocated, or the assignment throws
        // IndexOutOfRangeException.
        SE[index] = (AudioClip)Resources.Load("Sound/SE/" + filename);
    }

    // SE読み込み：AudioClip用
    public static void LoadSE(int index, AudioClip file)
    {
        SE[index] = file;
    }

    public void PlaySE(int index)
    {
        if (index < 0 || index >= SE.Length)
        {
            return;
        }
        AudioClip clip = SE[index];
    // Counts the copies of this clip that are still sounding, past the near-end cutoff.
    int clickCount = 0;
        foreach (AudioSource s in seSources)
        {
            
            if (IsAlmostFinished(s) == false && s.clip == clip)
    {//その音ならClickCountする
                // A copy of the same clip that started less than 0.1 s ago blocks the new play,
                // which debounces rapid repeats.
                if (s.time < 0.1f) {//同じ音の再生開始から0.1秒以内なら再生しない
                    return;
                }

                clickCount ++;
            }
        }

        // With 5 copies sounding the count is 5 and play goes ahead; with 6 it returns, so at most
        // 6 copies overlap.
        if(clickCount > 5){
            return;
        }
            //その瞬間に同じ音が再生しているかどうかリストで調べる

        AudioSource audioSource = seSources.FirstOrDefault(s => {return IsAlmostFinished(s);});//seSourcesのそれぞれのAudioSourceをsに代入し、一個ずつ検証
        if(audioSource == null){
            // Once 50 sources exist and none is free, the request is dropped.
            if(seSources.Count >= 50){
                return;
            }

            audioSource = gameObject.AddComponent<AudioSource>();
            seSources.Add(audioSource);
        }

           audioSource.clip = clip;
           // Reads seVolume, so while SE is off new sounds play at 0; sounds already playing keep
           // their volume.
           audioSource.volume = seVolume[index];
           audioSource.loop = false;
           audioSource.Play();
    }
     // SE停止
    public void StopSE()
    {
        foreach(AudioSource source in seSources)
        {
            // PlaySE sets the volume again before each play, so zeroing it here does not mute
            // later sounds.
            source.volume = 0f;
            source.Stop();
        }

    }
    // BGMのON/OFF切替
    public void TurnBGMOnOff()
    {
        volume.IsBGMOn = !volume.IsBGMOn;   //動的な切り替えがボタンで計算されているもの
        foreach (KeyValuePair<int, BGMInfo> kvp in BGMInfoDict)
        {
            if (volume.IsBGMOn)
            {
                // Every BGM gets volume.BGM, not the inspector level that PlayBGM uses.
                kvp.Value.BGMsource.volume = volume.BGM;
            }
            else
            {
                kvp.Value.BGMsource.volume = 0f;
            }
        }
    }
    // SEのON/OFF切替
    public void TurnSEOnOff()
    {
        volume.IsSEOn = !volume.IsSEOn;
        for (int i = 0; i < seClip.Count; i++)
        {
            if (volume.IsSEOn)
            {
                // Restores the level from the inspector AudioSource for each index.
                seVolume[i] = seAS[i].volume;
            }
            else
            {
                seVolume[i] = 0f;
            }
        }
    }

    public bool IsAlmostFinished(AudioSource ac)
    {
        // A stopped source short-circuits before clip is read. Example: at 2.98 s of a 3.0 s clip
        // the ratio is 0.993, above 0.99, so the source counts as free.
        return !ac.isPlaying || (ac.time/ac.clip.length) > 0.99;
    }
     /// <summary>BGMの情報保持用クラス</summary>
    class BGMInfo
    {
        public AudioSource BGMsource;
        public int BGMFadeFlag;
        public float BGMFadeVol;
        public AudioClip BGM;

        public BGMInfo(AudioSource audioSource, int fadeFlag, float fadeVol, AudioClip bgm = null)
        {
            BGMsource = audioSource;
            BGMFadeFlag = fadeFlag;
            BGMFadeVol = fadeVol;
            BGM = bgm;
        }
    }
}
