using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 音声に関連する様々なことを管理するクラスです
/// </summary>
public abstract class AudioLoader : MonoBehaviour
{
	private AudioSource LoadAudio(string audioPath)
	{
		AudioSource audio = gameObject.AddComponent<AudioSource>();
		// This must be set before the clip is assigned so nothing plays on its own.
		audio.playOnAwake = false; // 音声アセットの関連付け時に自動再生しない
		// A wrong path, or an asset that is not an AudioClip, leaves clip null with no error at
		// this point.
		audio.clip = Resources.Load(audioPath) as AudioClip;

		return audio;
	}

	/// <summary>
	/// リソースのデータから音声ファイルを読み込んでSEとする
	/// </summary>
	/// <param name="soundName">サウンドパス</param>
	/// <returns>自作した音声ファイル格納クラスのオブジェクト</returns>
	protected AudioData LoadSound(string soundName)
	{
		AudioSource audio = LoadAudio(soundName);
		audio.loop = false; // ループしない
		audio.volume = 0.6f; // 音量を抑えておきます
		// The list is static, so sources from every loader are shared. StopAll drops destroyed
		// sources.
		audios.Add(audio);
		
		return new AudioData(audio,this); // 返します
	}
	
	/// <summary>
	/// リソースのデータから音声ファイルを読み込んで音楽とする
	/// </summary>
	/// <param name="musicName">音楽ファイルのパス</param>
	/// <returns>音声ファイル格納オブジェクト</returns>
	protected AudioData LoadMusic(string musicName)
	{
		AudioSource audio = LoadAudio(musicName);
		audio.loop = true; // ループする
		audio.volume = 0.6f;
		audios.Add(audio);
		
		return new AudioData(audio,this);
	}
	
	/// <summary>
	/// 読み込んだ全ての音声を止める
	/// </summary>
	public static void StopAll()
	{
		// Sources whose GameObject has been destroyed leave the list first; Stop on them throws.
		audios.RemoveAll(audio => audio == null);
		foreach(AudioSource audio in audios)
			audio.Stop();
	}
	
	/// <summary>
	/// 読み込んだ音声ソースの一覧
	/// </summary>
	private static List<AudioSource> audios = new List<AudioSource>();
}
