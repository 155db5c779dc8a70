/*
 * Plays background music and per-object sound effects from clips named in the database Audio
 * table, keeping all state in static fields. The first Instance access finds the camera named Main
 * Camera and loads every listed clip into m_ClipList through AssetManager. It also reads the Music
 * and Sound volumes from PlayerPrefs. Music uses one AudioSource added to the camera. Each
 * GameObject that plays effects gets its own AudioSource, tracked in m_AudioList so
 * SetEffectVolume can update them together.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManager
{
    private static AudioManager m_AudioManager = null;
    private static AudioSource m_audioMusic;                                        //背景音乐音源
    private static GameObject m_camera;
    /// <summary>
    /// Whole-number volumes read from PlayerPrefs. GetInt gives 0 for a missing key, so music and
    /// effects are silent until a value is saved.
    /// </summary>
    private static int m_musicvolume = 0;
    private static int m_soundvolume = 0;
    private static Dictionary<GameObject, AudioSource> m_AudioList = new Dictionary<GameObject,AudioSource>();
    private static Dictionary<string, AudioClip> m_ClipList = new Dictionary<string,AudioClip>();

    public static AudioManager Instance
    {
        get
        {
            if(m_AudioManager == null)
            {
                m_AudioManager = new AudioManager();
                FindCamera();
                LoadAllMusic();
                InitVolume();
            }
            return m_AudioManager;
        }
    }

    //找到玩家Camera
    public static void FindCamera()
    {
        m_camera = GameObject.Find("Main Camera");
    }

    //加载并添加到ClipList列表中
    public static void LoadAllMusic()
    {
        List<DB_Audio> audioList = DatabaseManager.Instance.GetAudio();
        foreach (DB_Audio audio in audioList)
        {
            LoadMusicByPath(audio.Path, audio.AudioName);
        }
    }

    //通过名字返回背景音乐AudioClip
    public static AudioClip LoadMusicByName(string name)
    {
        if (m_ClipList.ContainsKey(name))
        {
            return m_ClipList[name];            //返回背景音乐
        }
        return null;
    }

    //加载音乐到ClipList列表中，并返回AudioClip
    public static AudioClip LoadMusicByPath(string path, string name)
    {
        if (m_ClipList.ContainsKey(name))
        {
            return m_ClipList[name];        //返回该物体上的AudioClip
        }
        else
        {
            AudioClip clip = AssetManager.InstantiateObject(path) as AudioClip;
            m_ClipList.Add(name, clip);     //把声音片段增加到字典中备用
            return clip;
        }
    }
	
	//背景音乐
	public void PlayMusic(string name)
	{
		// Unity's bool check on m_camera is false once that camera is destroyed. A new scene's
		// Main Camera is then found again and gets a fresh AudioSource.
		if(!m_camera)
		{
			FindCamera();
		}
		if(!m_audioMusic)
		{
			m_audioMusic = m_camera.AddComponent<AudioSource>();
		}
		// An unknown name gives a null clip.
		m_audioMusic.clip = LoadMusicByName(name);
		m_audioMusic.loop = true;
		m_audioMusic.volume = m_musicvolume;
		m_audioMusic.Play();
	}
	
	//停止播放音乐
	public void StopMusic()
	{
		if(m_audioMusic)
		{
			m_audioMusic.Stop();
		}
	}
	
	//调节音量
	public static void MusicVolume(float volume)
	{
		if(m_audioMusic)
		{
			m_audioMusic.volume = volume;
		}
	}

    static public void InitVolume()
    {
        m_musicvolume = PlayerPrefs.GetInt("Music");
        m_soundvolume = PlayerPrefs.GetInt("Sound");
        MusicVolume(m_musicvolume);
        SetEffectVolume();
    }
	
	//物体声音（有绑定）
	public void  PlayEffects(GameObject obj,string name)
	{
		if(!obj)
        {
            return;
        }
			
		AudioSource audio;		
		// Reuses the AudioSource first added to obj, so repeated calls replace whatever that
		// object was playing.
		if(!m_AudioList.ContainsKey(obj))
		{
			audio = obj.AddComponent<AudioSource>();
            m_AudioList.Add(obj, audio);
		}
		else
		{
			audio = m_AudioList[obj];
		}
		audio.minDistance = 500;
		audio.maxDistance = 1000;
		audio.volume =  m_soundvolume;
		audio.clip = LoadMusicByName(name);
		audio.loop  = false;
		audio.Play();
	}
	
	//物体声音（又绑定，可带声音大小）
	public  void  PlayEffects(GameObject obj,string name,float volume)
	{
		if(!obj)
			return;
		AudioSource audio;		
		if(!m_AudioList.ContainsKey(obj))
		{
			audio = obj.AddComponent<AudioSource>();
			m_AudioList.Add(obj,audio);
		}
		else
		{
			audio = m_AudioList[obj];
		}
		audio.minDistance = 500;
		audio.maxDistance = 1000;
		// The passed volume is used only when the saved Sound setting is above 0. Otherwise the
		// effect plays at 0.
		if(m_soundvolume > 0)
		audio.volume =  volume;
		else
			audio.volume =  0;
		audio.clip = LoadMusicByName(name);
		audio.loop  = false;
		audio.Play();
	}
	
	//绑定，物体音乐可循环播放
	public  void  PlaylongEffects(GameObject obj,string name,float volume)
	{
		if(!obj)
			return;
		AudioSource audio;		
		if(!m_AudioList.ContainsKey(obj))
		{
			audio = obj.AddComponent<AudioSource>();
			m_AudioList.Add(obj,audio);
		}
		else
		{
			audio = m_AudioList[obj];
		}
		audio.minDistance = 500;
		audio.maxDistance = 1000;
		if(m_soundvolume > 0)
		audio.volume =  volume;
		else
			audio.volume = 0;
		audio.clip = LoadMusicByName(name);
		audio.loop  = true;
		audio.Play();
	}
	
     //设置物体音量
    public static void SetEffectVolume()
    {
        // Entries whose AudioSource was destroyed along with its object fail Unity's bool check
        // and are skipped, but they stay in the dictionary.
        foreach (AudioSource audio in m_AudioList.Values)
        {
            if (audio)
            {
                audio.volume = m_soundvolume;
            }
        }
    }

    //移除物体绑定的音乐
    public void RemoveSource(GameObject obj)
    {
        // The indexer throws KeyNotFoundException for an object never passed to a PlayEffects or
        // PlaylongEffects method.
        Object.Destroy(m_AudioList[obj]);
        m_AudioList.Remove(obj);
    }
}
