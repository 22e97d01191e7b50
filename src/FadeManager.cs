/*
 * Draws a full-screen colour fade with IMGUI and swaps scenes in the middle of it, while a
 * blocking panel stops input. LoadLevel turns the panel on and starts one of two coroutines; both
 * raise fadeAlpha, load the scene, then either fade back out or hold full colour briefly, and
 * finally clear isFading and hide the panel. OnGUI reads isFading and fadeAlpha every frame, so
 * the coroutine and the drawing share only those two fields. The object and its root survive
 * loads, which lets the coroutine keep running after the scene changes.
 */
using UnityEngine;  
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

// __________________________________________________________ クラス
// フェード管理クラス
public class FadeManager : MonoBehaviour
{  
	public GameObject blockPanel;//触らせないようにするパネル
	// __________________________________________________ 外部接続  
	public bool DebugMode = false;
    public Color fadeColor = Color.black;

    // __________________________________________________ 内部接続  
    private static FadeManager instance;
    /// <summary>
    /// Opacity of the overlay, 0 to 1, written only by the transition coroutines.
    /// </summary>
    private float fadeAlpha  = 0;
    private bool isFading = false;
    
    // __________________________________________________ プロパティ
    public static FadeManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (FadeManager)FindObjectOfType(typeof(FadeManager));
            }
            return instance;
        }
    }
	
	// __________________________________________________ メソッド


    public void Awake()
    {
		// Instance finds the first FadeManager in the scene, so any extra one destroys itself and
		// the first keeps running.
		if(this != FadeManager.Instance) {
			Destroy(this.gameObject);
			return;
		}
		
		GameObject.DontDestroyOnLoad(this.transform.root.gameObject);
	}
	
	void Start ()
	{
		
	}
	
	
    public void OnGUI()
    {
		// The built-in white texture tinted by GUI.color gives a solid screen of fadeColor at the
		// current alpha.
		if(isFading){
			fadeColor.a = fadeAlpha;
			GUI.color = fadeColor;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Texture2D.whiteTexture);
		}
	
		if (DebugMode){
			if(!isFading){
				List<string> levelList = new List<string>();
				levelList.Add ("SampleScene");//シーン名
				if (levelList.Count == 0){
					GUI.Box(new Rect(10, 10, 200, 50), "Fade Manager(Debug Mode)");
						GUI.Label(new Rect(20, 35, 180, 20), "Scene not found.");
				}
				else{
					// The debug box grows 25 pixels per listed scene, for example 75 pixels tall
					// for one scene, and each Load Level button sits 25 pixels below the last.
					GUI.Box(new Rect(10, 10, 300, 50 + levelList.Count * 25), "Fade Manager(Debug Mode)");
					GUI.Label(new Rect(20, 30, 280, 20), "Current Scene : " + Application.loadedLevelName);
					int i = 0;
			
					foreach(string levelName in levelList){
						if (GUI.Button(new Rect(20, 55 + (i * 25), 100, 20), "Load Level")){
							this.LoadLevel(levelName, 1.0f, true);
						}
						GUI.Label(new Rect(125, 55 + (i*25), 1000, 20), levelName);
						i++;
					}
				}
			}
		
		}
		
	}
	
	
	/// <summary>
	/// The blocking panel is switched on before the coroutine starts and off only when it ends, so
	/// nothing under it can be pressed during the transition.
	/// </summary>
	public void LoadLevel(string scene, float interval, bool isHalf){
		blockPanel.SetActive(true);
		if(isHalf){
			StartCoroutine(TransSceneHalf(scene,interval));
		}else{
			StartCoroutine(TransScene(scene, interval));
		}
	}
	//タイトル画面に大して使うメソッド：暗転なし
	private IEnumerator TransScene(string scene, float interval){
		isFading = true;
		
		float time = 0;
		while(time <= interval){
			// With interval 1 and time 0.5 the alpha is 0.5; the loop ends on the last frame with
			// time at most interval, so alpha can stop just short of 1.
			this.fadeAlpha = Mathf.Lerp(0.0f, 1f, time / interval);
			time += Time.deltaTime;
			yield return 0;
		}
		
		// The coroutine keeps running after the load because this object was kept by
		// DontDestroyOnLoad.
		Application.LoadLevel(scene);
		
		time = 0;
		while(time <= interval){
			this.fadeAlpha = Mathf.Lerp(1, 0.0f, time/interval);
			time+= Time.deltaTime;
			yield return 0;
		}
		
		isFading = false;
		
		blockPanel.SetActive(false);
	}
	
	private IEnumerator TransSceneHalf(string scene, float interval){
		isFading = true;
		
		float time = 0;
		
		while(time <= interval){
			this.fadeAlpha = Mathf.Lerp(0.0f, 1f, time / interval);
			time += Time.deltaTime;
			yield return 0;
		}
		
		Application.LoadLevel(scene);
		
		time = 0;
		// After the load the overlay stays fully opaque for about 0.1 seconds, then disappears at
		// once instead of fading out.
		float blackTime = 0.1f;
		while(time <= blackTime){
			this.fadeAlpha = 1f;
			time+= Time.deltaTime;
			yield return 0;
		}
		
		isFading = false;
		
		blockPanel.SetActive(false);
	}
}
