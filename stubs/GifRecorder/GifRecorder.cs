// Stand-in for a GIF recorder (renderer family): counts blank frames while recording and "encodes" them one a frame; no file is written.
using System;
using System.IO;
using UnityEngine;

public class GifRecorder : MonoBehaviour
{
	public enum RecorderState { None, Recording, Paused, Saving }

	public static int max_frames = 150;	// the clip keeps the last frames only

	public RecorderState State = RecorderState.None;
	public Camera target;
	public int width;
	public int height;
	public int frame_count;
	public string last_path;

	public Action<int, float> OnFileSaveProgress;
	public Action<int, string> OnFileSaved;

	static int next_id;
	int save_id;
	int saved_frames;
	Texture2D frame;

	public void Setup(Camera camera, int width, int height)
	{
		target = camera;
		this.width = width;
		this.height = height;
		frame = null;
		Flush();
	}

	public void Record()
	{
		if (State != RecorderState.Saving) State = RecorderState.Recording;
	}

	public void Pause()
	{
		if (State == RecorderState.Recording) State = RecorderState.Paused;
	}

	public int Save()
	{
		if (State != RecorderState.Saving)
		{
			State = RecorderState.Saving;
			save_id = ++next_id;
			saved_frames = 0;
		}
		return save_id;
	}

	public void Flush()
	{
		State = RecorderState.None;
		frame_count = 0;
		saved_frames = 0;
	}

	// Frames are blank: every frame is the same blank texture of the clip's size.
	public Texture2D GetFrame(int index)
	{
		if (frame == null) frame = new Texture2D(width, height, TextureFormat.RGB24, false);
		return frame;
	}

	void LateUpdate()
	{
		if (State == RecorderState.Recording)
		{
			frame_count = Math.Min(frame_count + 1, max_frames);
		}
		else if (State == RecorderState.Saving)
		{
			if (saved_frames < frame_count)
			{
				saved_frames++;
				if (OnFileSaveProgress != null) OnFileSaveProgress(save_id, (float)saved_frames / frame_count);
			}
			if (saved_frames >= frame_count)
			{
				State = RecorderState.Paused;
				last_path = Path.Combine(Path.GetTempPath(), "gif_" + save_id + ".gif");
				if (OnFileSaved != null) OnFileSaved(save_id, last_path);
			}
		}
	}
}
