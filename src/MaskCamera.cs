/*
 * Reveals an image by erasing a dust layer. Process maps the touch into mask pixels, and
 * OnPostRender stamps the eraser material there into the mask camera's render texture. It then
 * reads the texture back and measures the painted share. At percent_to_show, ShowImage fades the
 * dust's _Alpha to zero over showing_time, then IsImageShown turns true. Init must run first.
 */
using UnityEngine;

public class MaskCamera : InputBase
{
	public static MaskCamera Instance;

	public GameObject dust;
	public Material eraser_material;
	public Camera mask_camera;

	private int width = 100;
	private int height = 75;

	private float percent_to_show = 0.9f;
	private float showing_time = 1.0f;

	private bool clear_gl;
	private Rect screen_rect;

	private Vector2? newHolePosition;

	private bool image_shown;
	private bool image_showing;

	private float cur_time;
	private RenderTexture render_texture;

    public bool IsImageShown { get { return image_shown; } }


    void Awake ()
	{
        Instance = this;
	}

	public void Init ()
	{
		mask_camera.enabled = true;
		render_texture = mask_camera.targetTexture;

		// Size can only be set before creation, so an already created texture keeps its own size.
		if (!render_texture.IsCreated())
		{
			render_texture.width = width;
			render_texture.height = height;
		}

		dust.transform.localScale = Vector3.one;
		Sprite sprite = dust.GetComponent<SpriteRenderer> ().sprite;
		// Stretches the dust to GetScreen's width and height in world units; its renderer bounds
		// then become screen_rect.
		dust.transform.localScale = new Vector3 (GetScreen.width / sprite.bounds.size.x, GetScreen.height / sprite.bounds.size.y, 1);

		var bounds = dust.GetComponent<Renderer> ().bounds;

		screen_rect.x = bounds.min.x;
		screen_rect.y = dust.GetComponent<Renderer> ().bounds.min.y;
		screen_rect.width = dust.GetComponent<Renderer> ().bounds.size.x;
		screen_rect.height = dust.GetComponent<Renderer> ().bounds.size.y;

		dust.GetComponent<Renderer> ().material.SetFloat ("_Alpha", 1.0f);

		image_showing = false;
		image_shown = false;
		// The next post-render clears the mask to transparent once, so erasing starts from an
		// empty mask.
		clear_gl = true;
		newHolePosition = null;
	}

	public void Release ()
	{
		mask_camera.enabled = false;
		image_showing = false;
		image_shown = false;
	}

	public void SetPercentToShow (float value)
	{
		percent_to_show = value;
	}

	public void ShowImage ()
	{
		image_showing = true;
		image_shown = false;
		cur_time = 0;
	}

	/// <summary>
	/// Called each frame: fades the dust out while the image shows, otherwise puts the next hole
	/// under the touch, in mask pixels.
	/// </summary>
	public void Process ()
	{
		if (image_showing)
		{
			cur_time += Time.deltaTime;
			dust.GetComponent<Renderer> ().material.SetFloat ("_Alpha", Mathf.Clamp01 (1 - cur_time / showing_time));
			if (cur_time >= showing_time)
			{
				image_showing = false;
				image_shown = true;
			}
		}
		else if (Input.touchCount > 0)
		{
			Vector2 p = InputManager.Instance.GetTouchPosition ();
			// World touch to mask pixels: with screen_rect x -5 and width 10, a touch at x 0 gives
			// (0+5)/10*100 = 50.
			newHolePosition = new Vector2 ((p.x - screen_rect.x) / screen_rect.width * width, (p.y - screen_rect.y) / screen_rect.height * height);
		}
		else
		{
			newHolePosition = null;
		}
	}

	float CleaningPercent (Texture2D texture)
	{
		int counter = 0;

		for (int w = 0; w < width; w++)
		{
			for (int h = 0; h < height; h++)
			{
				// Counts pixels with nonzero alpha, i.e. painted by the eraser; 3750 of 7500
				// pixels gives 0.5.
				if (texture.GetPixel (w, h).a != 0)
				{
					counter++;
				}
			}
		}

		return counter / (float)(width * height);
	}

	public void OnPostRender ()
	{
		if (!image_shown && !image_showing)
		{
			if (clear_gl)
			{
				clear_gl = false;
				GL.Clear (false, true, Color.clear);
			}

			if (newHolePosition != null)
			{
				// A hole is stamped every frame the touch is held, since Process keeps
				// newHolePosition set while touching.
				Texture2D texture = CutHole (new Vector2 (width, height), newHolePosition.Value);

				if (CleaningPercent (texture) >= percent_to_show)
				{
					ShowImage ();
				}

				// A read-back texture is made every stamped frame and destroyed here after
				// counting.
				Destroy (texture);
			}
		}
	}

	Texture2D CutHole (Vector2 imageSize, Vector2 imageLocalPosition)
	{
		Rect rectangle_of_texture = new Rect (0, 0, 1, 1);
		// The eraser quad is in 0..1 ortho space centered on the hole: a 20-pixel eraser at x 50
		// on a 100-wide mask spans 0.4 to 0.6.
		Rect rectangle_of_pos = new Rect (
			(imageLocalPosition.x - eraser_material.mainTexture.width * 0.5f) / imageSize.x,
			(imageLocalPosition.y - eraser_material.mainTexture.height * 0.5f) / imageSize.y,
			eraser_material.mainTexture.width / imageSize.x, eraser_material.mainTexture.height / imageSize.y);

		GL.PushMatrix ();
		GL.LoadOrtho ();

		for (int i = 0; i < eraser_material.passCount; ++i)
		{
			eraser_material.SetPass (i);
			GL.Begin (GL.QUADS);
			GL.Color (Color.white);
			GL.TexCoord2 (rectangle_of_texture.xMin, rectangle_of_texture.yMax);
			GL.Vertex3 (rectangle_of_pos.xMin, rectangle_of_pos.yMax, 0.0f);
			GL.TexCoord2 (rectangle_of_texture.xMax, rectangle_of_texture.yMax);
			GL.Vertex3 (rectangle_of_pos.xMax, rectangle_of_pos.yMax, 0.0f);
			GL.TexCoord2 (rectangle_of_texture.xMax, rectangle_of_texture.yMin);
			GL.Vertex3 (rectangle_of_pos.xMax, rectangle_of_pos.yMin, 0.0f);
			GL.TexCoord2 (rectangle_of_texture.xMin, rectangle_of_texture.yMin);
			GL.Vertex3 (rectangle_of_pos.xMin, rectangle_of_pos.yMin, 0.0f);
			GL.End ();
		}

		GL.PopMatrix ();

		RenderTexture.active = render_texture;

		Texture2D image_texture = new Texture2D (width, height);
		image_texture.ReadPixels (new Rect (0, 0, width, height), 0, 0);

		bool updateMipMaps = false;
		image_texture.Apply (updateMipMaps);

		bool makeNoLongerReadable = false;
		// Passing false keeps the texture readable, so CleaningPercent can still call GetPixel on
		// it.
		image_texture.Compress (makeNoLongerReadable);

		RenderTexture.active = null;

		return image_texture;
	}
}
