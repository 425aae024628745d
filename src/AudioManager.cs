/*
 * Turns EventBus events into sound. Jumps, trampolines and both collectible kinds play one-shot
 * clips at the event's world position. Scan start and stop play or pause the serialized
 * scanSource, and game pause and resume pause or play the AudioSource on this same GameObject.
 * Each subscription token is kept in a field so OnDestroy can unsubscribe the handler registered
 * in Start.
 */
using UnityEngine;

/// <summary>
/// Handles audio and audio mixing
/// </summary>
public class AudioManager : MonoBehaviour {

	[SerializeField]
	private AudioClip jumpSound;
	[SerializeField]
	private AudioClip collectibleSound;
	[SerializeField]
	private AudioClip trampolineSound;
	[SerializeField]
	private AudioSource scanSource;
	/// <summary>
	/// Not serialized: Start takes it from this GameObject, so an AudioSource must sit beside this
	/// component.
	/// </summary>
	private AudioSource backgroundSource;

	private Subscription<JumpEvent> subJump;
	private Subscription<StartScan> subStartScan;
	private Subscription<StopScan> subStopScan;
	private Subscription<PausePlay> subPause;
	private Subscription<ResumePlay> subResume;
	private Subscription<RayCountCollectible> subRayCollect;
	private Subscription<DotSizeCollectible> subDotCollect;
	private Subscription<TrampolineEvent> subTrampoline;

	/// <summary>
	/// Subscriptions begin here, so events published before this object's Start runs are not heard.
	/// </summary>
	void Start() {
		backgroundSource = GetComponent<AudioSource>();
		subJump = EventBus.Subscribe<JumpEvent>(_OnJump);
		subStartScan = EventBus.Subscribe<StartScan>(_OnStartScan);
		subStopScan = EventBus.Subscribe<StopScan>(_OnStopScan);
		subPause = EventBus.Subscribe<PausePlay>(_OnGamePause);
		subResume = EventBus.Subscribe<ResumePlay>(_OnGameResume);
		subRayCollect = EventBus.Subscribe<RayCountCollectible>(_OnRayCountCollect);
		subDotCollect = EventBus.Subscribe<DotSizeCollectible>(_OnDotSizeCollect);
		subTrampoline = EventBus.Subscribe<TrampolineEvent>(_OnTrampolineEvent);
	}

	private void OnDestroy() {
		EventBus.Unsubscribe<JumpEvent>(subJump);
		EventBus.Unsubscribe<StartScan>(subStartScan);
		EventBus.Unsubscribe<StopScan>(subStopScan);
		EventBus.Unsubscribe<PausePlay>(subPause);
		EventBus.Unsubscribe<ResumePlay>(subResume);
		EventBus.Unsubscribe<RayCountCollectible>(subRayCollect);
		EventBus.Unsubscribe<DotSizeCollectible>(subDotCollect);
		EventBus.Unsubscribe<TrampolineEvent>(subTrampoline);
	}

	void _OnJump(JumpEvent j) {
		AudioSource.PlayClipAtPoint(jumpSound, j.position);
	}

	void _OnTrampolineEvent(TrampolineEvent te) {
		// Played at 0.8 volume, while the other one-shot clips use the default volume of 1.
		AudioSource.PlayClipAtPoint(trampolineSound, te.position, .8f);
	}

	void _OnStartScan(StartScan s) {
		scanSource.Play();
	}

	void _OnStopScan(StopScan s) {
		scanSource.Pause();
	}

	/// <summary>
	/// Setting Time.timeScale to 0 does not stop audio, so the background track is paused here
	/// explicitly.
	/// </summary>
	void _OnGamePause(PausePlay p) {
		backgroundSource.Pause();
	}
	void _OnGameResume(ResumePlay r) {
		backgroundSource.Play();
	}

	void _OnRayCountCollect(RayCountCollectible rcc) {
		AudioSource.PlayClipAtPoint(collectibleSound, rcc.position);
	}

	void _OnDotSizeCollect(DotSizeCollectible dsc) {
		AudioSource.PlayClipAtPoint(collectibleSound, dsc.position);
	}
}
