using UnityEngine;
using System.Collections;

/// <summary>
/// 音声ファイル格納クラス
/// </summary>
public class AudioData
{
	internal readonly AudioSource audio;
	private readonly AudioLoader parent;
	
	public AudioData(AudioSource audio,AudioLoader parent)
	{
		this.audio = audio;
		this.parent = parent;
	}

	/// <summary>
	/// 音声クリップの長さ（秒）を取得	
	/// </summary>
	public float length
	{
		get
		{
			// Throws if the resource failed to load, leaving clip null.
			return audio.clip.length;
		}
	}
	
	/// <summary>
	/// 音声クリップを取得
	/// </summary>
	public AudioClip clip
	{
		get
		{
			return audio.clip;
		}
	}
	
	/// <summary>
	/// 音声再生メソッド
	/// </summary>
	/// <returns>コルーチンオブジェクト</returns>
	public Coroutine Play()
	{
		audio.Play();
		// The coroutine ends once isPlaying turns false. For looping music that happens only after
		// Stop.
		return parent.StartCoroutine(PlayingRoutine());
	}
	
	/// <summary>
	/// 指定した音量で音声再生を開始
	/// </summary>
	/// <param name="volume">音量</param>
	/// <returns>コルーチンのメソッド呼び出し</returns>
	public Coroutine Play(float volume)
	{
		audio.volume = volume;
		audio.Play();
		return parent.StartCoroutine(PlayingRoutine());
	}
	
	public void PlayOnce()
	{
		// A one-shot plays over any current playback and is not tracked by PlayingRoutine or Stop
		// on the same source.
		audio.PlayOneShot(audio.clip);
	}
	
	/// <summary>
	/// 遅延させて再生
	/// </summary>
	/// <param name="delay">遅延させる時間</param>
	public void PlayDelayed(float delay)
	{
		audio.PlayDelayed(delay);
	}
	
	/// <summary>
	/// 音声の再生を停止、再生位置を先頭に戻す
	/// </summary>
	public void Stop()
	{
		audio.Stop();
	}

	/// <summary>
	/// 再生終了を検知する
	/// </summary>
	/// <returns>コルーチン用の列挙子</returns>
	private IEnumerator PlayingRoutine()
	{
		// This checks once per frame. A clip that starts delayed or has not begun yet ends the
		// routine at once.
		while (audio.isPlaying)
			yield return null;
	}
}
