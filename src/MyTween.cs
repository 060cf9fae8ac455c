using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lazily created singleton that draws a centred label with IMGUI.
/// </summary>
public class MyTween : MonoBehaviour
{
	private static MyTween tw;

	private bool is_show_sound;

	private Texture tex_exit;

	private Rect rect_exit;

	private float screen_width;

	private float screen_height;

	/// <summary>
	/// Nothing is drawn until the texture from StreamingAssets has loaded, even when the label flag
	/// is set.
	/// </summary>
	private void OnGUI()
	{
		if (!this.tex_nul())
		{
			this.draw_exit();
		}
	}

	private void draw_exit()
	{
		if (this.is_show_sound)
		{
			GUIStyle guistyle = new GUIStyle();
			guistyle.alignment = TextAnchor.MiddleCenter;
			// 0x23 is a fixed 35-pixel font and is not scaled with the rect.
			guistyle.fontSize = 0x23;
			guistyle.normal.textColor = Color.white;
			GUI.Label(this.rect_exit, "客服QQ：10000001", guistyle);
		}
	}

	/// <summary>
	/// The first call creates the host object and keeps it across scene loads. Later calls return
	/// the same instance.
	/// </summary>
	public static MyTween get_tw()
	{
		if (MyTween.tw == null)
		{
			Debug.Log("get_tw");
			GameObject gameObject = new GameObject();
			gameObject.AddComponent<MyTween>();
			UnityEngine.Object.DontDestroyOnLoad(gameObject);
			gameObject.name = "MyTT";
			MyTween.tw = gameObject.GetComponent<MyTween>();
		}
		return MyTween.tw;
	}

	private bool tex_nul()
	{
		return this.tex_exit == null;
	}

	public void addC(string str)
	{
		int.Parse(str);
	}

	private void init_rect()
	{
		// The layout is authored for a 1920x1080 reference screen and scaled on each axis.
		this.rect_exit = new Rect(150f, 100f, 300f, 100f);
		this.rect_exit = this.change(this.rect_exit);
	}

	private Rect change(Rect befor)
	{
		// Example: on 1280x720, the rect (150,100,300,100) becomes (100,66.7,200,66.7).
		float width = (float)Screen.width;
		float height = (float)Screen.height;
		return new Rect(befor.x * width / 1920f, befor.y * height / 1080f, befor.width * width / 1920f, befor.height * height / 1080f);
	}

	public void sse()
	{
		this.is_show_sound = true;
	}

	public void hhe()
	{
		this.is_show_sound = false;
	}

	private void Start()
	{
		this.screen_width = (float)Screen.width;
		this.screen_height = (float)Screen.height;
		this.init_rect();
		this.load_tex();
		this.show_start();
	}

	private void show_start()
	{
	}

	private void show_start_ad()
	{
	}

	private void load_tex()
	{
		base.StartCoroutine(this.Loadexit("bin/Data/oppojqqd.png"));
	}

	private IEnumerator Loadexit(string name)
	{
		string path = Application.streamingAssetsPath + "/" + name;
		WWW www = new WWW(path);
		do { } while (!www.isDone);
		yield return www;
		this.tex_exit = www.texture;
		yield break;
	}

	private void Update()
	{
		// Recomputed every frame, so the rect follows resolution or orientation changes.
		this.init_rect();
		Input.GetKeyDown(KeyCode.Escape);
		this.update_sound();
	}

	private void update_sound()
	{
	}
}
