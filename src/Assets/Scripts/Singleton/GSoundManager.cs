/*
 * Plays looping music on one AudioSource and effects on a ring of four sources used in turn, so a
 * fifth effect can cut off the first if it is still playing. Update copies the user's mute flags
 * to every source each frame. Add starts a coroutine that waits for the delay, plays the clip
 * unless effects are muted, and then calls onEnd after the clip's length.
 */
using System.Collections;
using UnityEngine;

public class GSoundManager : GSingletonMono<GSoundManager>
{
	AudioSource		m_bgm		= null;
	AudioSource[]	m_arrSfx	= new AudioSource[4];
	int				m_nSfx		= 0;
	string			m_strBGM	= null;

	public override void Awake()
	{
		base.Awake();
		m_bgm = gameObject.AddComponent<AudioSource>();
		m_bgm.loop = true;
		for (int i = 0; i < m_arrSfx.Length; ++i)
			m_arrSfx[i] = gameObject.AddComponent<AudioSource>();
	}

	void Update()
	{
		PUserManager user = GSingletonMono<PUserManager>.Inst;
		m_bgm.mute = user.bgmMute;
		for (int i = 0; i < m_arrSfx.Length; ++i)
			m_arrSfx[i].mute = user.sfxMute;
	}

	// looping music, replacing the last
	public void AddBGM(string path)
	{
		// Asking for the same path restarts it only if the music has stopped; a different path
		// swaps the clip.
		if (path == m_strBGM && m_bgm.isPlaying)
			return;

		m_strBGM = path;
		m_bgm.clip = Resources.Load<AudioClip>(path);
		m_bgm.mute = GSingletonMono<PUserManager>.Inst.bgmMute;
		m_bgm.Play();
	}

	// an effect, after delay seconds; onEnd runs when it has played
	public void Add(string path, bool loop = false, System.Action onEnd = null, float delay = 0f)
	{
		StartCoroutine(OnPlay(Resources.Load<AudioClip>(path), loop, onEnd, delay));
	}

	IEnumerator OnPlay(AudioClip clip, bool loop, System.Action onEnd, float delay)
	{
		if (0f < delay)
			yield return new WaitForSeconds(delay);

		// When effects are muted, onEnd still runs after the clip's length.
		if (!GSingletonMono<PUserManager>.Inst.sfxMute)
		{
			AudioSource src = m_arrSfx[m_nSfx];
			m_nSfx = (m_nSfx + 1) % m_arrSfx.Length;
			src.clip = clip;
			src.loop = loop;
			src.mute = false;
			src.Play();
		}

		if (null == onEnd)
			yield break;
		// A clip that failed to load waits 0 seconds.
		yield return new WaitForSeconds(null == clip ? 0f : clip.length);
		onEnd();
	}
}
