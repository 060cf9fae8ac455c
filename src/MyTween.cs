/*
 * Lazily created singleton that persists across scene loads and draws an on-screen text label
 * through immediate-mode GUI. On Start it scales the label rect to the screen and starts loading
 * an image from the streaming assets folder. The label is drawn only after that image has been
 * assigned, and only while the show flag is on; sse sets the flag and hhe clears it. Update
 * rebuilds the rect every frame, so the label follows resolution changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

public class MyTween : MonoBehaviour
{
	private static MyTween tw;

	private bool is_show_label;

	private Texture tex_exit;

	private Rect rect_label;

	private float screen_width;

	private float screen_height;

	private void OnGUI()
	{
		if (!this.tex_nul())
		{
			this.draw_label();
		}
	}

	private void draw_label()
	{
		if (this.is_show_label)
		{
			GUIStyle guistyle = new GUIStyle();
			guistyle.alignment = TextAnchor.MiddleCenter;
			// A fixed 35-pixel font, not scaled with the rect.
			guistyle.fontSize = 35;
			guistyle.normal.textColor = Color.white;
			GUI.Label(this.rect_label, "客服QQ：10000001", guistyle);
		}
	}

	/// <summary>
	/// On the first call this creates the host object, marks it to survive scene loads, and caches
	/// the component in the static field; later calls return the cached instance.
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
		this.rect_label = new Rect(150f, 100f, 300f, 100f);
		this.rect_label = this.scale_to_screen(this.rect_label);
	}

	private Rect scale_to_screen(Rect before)
	{
		float width = Screen.width;
		float height = Screen.height;
		// Maps a rect authored for 1920x1080 onto the current screen: at 960x540,
		// (150,100,300,100) becomes (75,50,150,50).
		return new Rect(before.x * width / 1920f, before.y * height / 1080f, before.width * width / 1920f, before.height * height / 1080f);
	}

	public void sse()
	{
		this.is_show_label = true;
	}

	public void hhe()
	{
		this.is_show_label = false;
	}

	private void Start()
	{
		this.screen_width = Screen.width;
		this.screen_height = Screen.height;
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
	}

	private void Update()
	{
		this.init_rect();
		Input.GetKeyDown(KeyCode.Escape);
		this.update_sound();
	}

	private void update_sound()
	{
	}
}
