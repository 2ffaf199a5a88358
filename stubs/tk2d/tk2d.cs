// Stand-in for 2D Toolkit (tk2d), not the real library: sprites keep their colour and scale, animated sprites play
// blank clips (the art is not shipped) and call back when a clip ends, text meshes show their text as text lines.
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour { }

public class tk2dSpriteAnimationClip
{
	public string name;
	public int frames = 8;
	public float fps = 30f;
}

public class tk2dSprite : MonoBehaviour
{
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
}

public class tk2dAnimatedSprite : tk2dSprite
{
	public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);

	public AnimationCompleteDelegate animationCompleteDelegate;
	float clipTime;
	bool playing;

	public tk2dSpriteAnimationClip CurrentClip { get; private set; }
	public float ClipFps { get; set; }

	// the art is missing: any clip name gives a blank clip
	public tk2dSpriteAnimationClip GetClipByName(string name) { return new tk2dSpriteAnimationClip { name = name }; }

	public void Play(string name) { PlayFromFrame(name, 0); }
	public void PlayFromFrame(string name, int frame)
	{
		CurrentClip = GetClipByName(name);
		ClipFps = CurrentClip.fps;
		clipTime = frame / CurrentClip.fps;
		playing = true;
	}

	public void FlipX() { scale = new Vector3(-scale.x, scale.y, scale.z); }
	public Bounds GetBounds() { return new Bounds(Vector3.zero, Vector3.Scale(scale, new Vector3(1f, 1f, 0f))); }

	void Update()
	{
		if (!playing) return;
		clipTime += Time.deltaTime;
		if (clipTime * ClipFps >= CurrentClip.frames)
		{
			playing = false;
			if (animationCompleteDelegate != null) animationCompleteDelegate(this, 0);
		}
	}
}

public class tk2dTextMesh : MonoBehaviour
{
	string shown = string.Empty;
	public Color color = Color.white;

	public string text
	{
		get { return shown; }
		set
		{
			if (value != shown && !string.IsNullOrEmpty(value))
			{
				string where = transform.parent == null ? name : transform.parent.name + "/" + name;
				Engine.Log("[text] " + where + ": " + value.Replace("\n", "\\n"));
			}
			shown = value;
		}
	}

	public void Commit() { }
}
