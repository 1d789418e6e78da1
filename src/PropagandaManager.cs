/*
 * Lets the user cycle through poster templates, keeps the typed text on whichever template is
 * shown, and saves the render texture as a PNG in persistent storage. Start hides every template,
 * shows only the language variant that matches AppManagerGame.language, hooks up the input field
 * and shows template 0. Switching templates carries the old label's text over to the new one.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;

public class PropagandaManager : MonoBehaviour 
{
	private const string TEMP_IMG_PATH = "/tp.png";

	public PropagandaTemplate[] templates;
	public InputField textEntry;
	public RenderTexture displayTex;
	public Camera propagandaCamera;

	private Text targetLabel;
	private bool doesTempImgExist;
	/// <summary>
	/// A value of -1 means no template is shown yet, and SetActiveTemplate relies on it to skip
	/// hiding a template and copying its text.
	/// </summary>
	private int activeTemplate = -1;

	void Start () 
	{
		doesTempImgExist =  File.Exists( GetImagePath() );

		bool _eng = FindObjectOfType<AppManagerGame>().language == "EN";

		for( int i = 0; i < templates.Length; i++ )
		{
			templates[i].english.SetActive( _eng );
			templates[i].french.SetActive( !_eng );
			templates[i].gameObject.SetActive( false );
		}
		textEntry.onValueChange.AddListener( UpdateActiveText );

		SetActiveTemplate( 0 );
	}

	void Update () 
	{
	}

	public void IncreaseActiveTemplate()
	{
		ModActiveTemplate( 1 );
	}

	public void DecreaseActiveTemplate()
	{
		ModActiveTemplate( -1 );
	}

	public void ModActiveTemplate( int _mod )
	{
		int _potentialNewTemplate = activeTemplate + _mod;
		// Wraps once past either end: with 4 templates, 0 plus -1 gives 3, and 3 plus 1 gives 0.
		if( _potentialNewTemplate < 0 )
		{
			_potentialNewTemplate = templates.Length + _potentialNewTemplate;
		}
		else if( _potentialNewTemplate >= templates.Length )
		{
			_potentialNewTemplate = _potentialNewTemplate - templates.Length;
		}

		SetActiveTemplate( _potentialNewTemplate );
	}

	public int GetActiveTemplate()
	{
		return activeTemplate;
	}

	private void SetActiveTemplate( int _newTemplate )
	{
	    // If the index is unchanged, the method returns early and the label is left as it is.
	    if( activeTemplate == _newTemplate )
		{
			return;
		}

		string _text = string.Empty;

		if( activeTemplate != -1 )
		{
			templates[activeTemplate].gameObject.SetActive( false );
			// The text is read from the outgoing label so the new template shows the same words;
			// on the first call the text is empty.
			_text = templates[activeTemplate].label.text;
		}
		activeTemplate = _newTemplate;
		templates[activeTemplate].gameObject.SetActive( true );
		templates[activeTemplate].label.text = _text;
	}

	private void UpdateActiveText( string _text )
	{
		if( activeTemplate >= 0 && activeTemplate < templates.Length )
		{
			templates[activeTemplate].label.text = _text;
		}
	}

	public void SaveTempImage()
	{
		// Overwrites any earlier image at the same path.
		File.WriteAllBytes( GetImagePath(), GetImageData() );
		doesTempImgExist = true;
	}

	public string GetImagePath()
	{
		return( Application.persistentDataPath + TEMP_IMG_PATH );
	}

	public byte[] GetImageData()
	{
		Texture2D _tex = new Texture2D(displayTex.width, displayTex.height, TextureFormat.ARGB32, false);
		// ReadPixels copies from whichever RenderTexture is active, so displayTex is made active
		// for the read and then reset.
		RenderTexture.active = displayTex;
		_tex.ReadPixels(new Rect(0, 0, displayTex.width, displayTex.height), 0, 0);
		RenderTexture.active = null;

		Texture2D _Rottex = new Texture2D(displayTex.height, displayTex.width, TextureFormat.ARGB32, false);
		Color[] _pixels = _tex.GetPixels();
		Color[] _Rottexpixels = new Color[_pixels.Length];

		for( int x = 0; x < displayTex.width; x++)
		{
			for( int y = 0; y < displayTex.height; y++)
			{
				_Rottexpixels[(x * displayTex.height)+ y] = _pixels[(y * displayTex.width)+ (displayTex.width - x -1)];
			}
		}

		_Rottex.SetPixels(_Rottexpixels);

		byte[] _bytes = _Rottex.EncodeToPNG();
		// Both temporary textures are created on every call, so both are destroyed here.
		Destroy(_tex);
		Destroy(_Rottex);
		return _bytes;
	}
}
