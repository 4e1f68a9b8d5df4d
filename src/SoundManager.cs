/*
 * Audio hub reached through the static instance set in Awake. It holds one AudioSource per music
 * track and effect, and each play or set method applies the current music or effect volume before
 * playing, pausing or stopping. Music and effect volumes load from PlayerPrefs with defaults of
 * 0.4 and 0.8 and are saved whenever they change. The playerDied, levelCompleted and
 * playRocketSoundOnce flags gate some effects.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	/// <summary>
	/// playerDied blocks enemy fire, human death, hit and attack sounds; levelCompleted makes
	/// SetMiniGunFiredSound ignore both start and stop.
	/// </summary>
	public bool playerDied;
	public bool levelCompleted;
	public float musicValue;
	public float soundValue;
	public AudioSource gp;
	public AudioSource mm;
	public AudioSource ss;

	public AudioSource rocketFireSound;
	public AudioSource miniGunFireSound;
	public AudioSource blastSound;
	public AudioSource enemyDieSound;
	public AudioSource enemyFireSound;
	public AudioSource buttonClickSound;
	public AudioSource robotDeath;
	public AudioSource cutScene1;
	public AudioSource cutScene2;
	public AudioSource cutScene3;
	public AudioSource cutScene4;
	public AudioSource cutScene6;
	public AudioSource cutScene7;
	public AudioSource cutScene8;
	public AudioSource cutScene9;
	public AudioSource ignitionFailure;
	public AudioSource carEngine;
	public AudioSource carCrash;
	public AudioSource dialogueBox;
	public AudioSource levelComplete;
	public AudioSource levelFail;
	public AudioSource ouch;
	public AudioSource flyTakeOff;
	public AudioSource flying;
	public AudioSource HeroTransfer;
	public AudioSource SkateBoardSound;
	public AudioSource HelpSound;
	public AudioSource DeathSound;
	public AudioSource FallSound;
	public AudioSource FireFlame;
	public AudioSource FallExpresionSound;
	public AudioSource TrafficHorn;
	public AudioSource attack;
	public AudioSource hit;
	public AudioSource death;
	/// <summary>
	/// Each Awake overwrites this, so the most recently awakened SoundManager is the one every
	/// caller reaches.
	/// </summary>
	public static SoundManager instance = null;
	public bool playRocketSoundOnce;
	void Awake(){
		instance = this;
		musicValue = PlayerPrefs.GetFloat (MyPlayerPrefs.musicValue, 0.4f);
		soundValue = PlayerPrefs.GetFloat (MyPlayerPrefs.fxValue, 0.8f);
	}

	/// <summary>
	/// Only the main-menu source takes the new volume at once; the other music sources pick up
	/// musicValue the next time they are started.
	/// </summary>
	public void musicValueChanged(float val){
		musicValue = val;
		PlayerPrefs.SetFloat (MyPlayerPrefs.musicValue, musicValue);
		mm.volume = musicValue;
	}

	/// <summary>
	/// Stored only; each effect gets the new volume on its next play, and sources already playing
	/// keep theirs.
	/// </summary>
	public void soundValueChanged(float val){
		soundValue = val;
		PlayerPrefs.SetFloat (MyPlayerPrefs.fxValue, soundValue);
	}

	public void SetMainMenuMusic(bool check){
		if (check) {
			mm.volume = musicValue;
			mm.Play ();
		} else {
			mm.Pause ();
		}
	}

	public void SetSelectionScreenMusic(bool check){
		if (check) {
			ss.volume = musicValue;
			ss.Play ();
		} else {
			ss.Pause ();
		}
	}

	public void SetGp(bool check){
		if (check) {
			gp.volume = musicValue;
			gp.Play ();
		} else {
			gp.Pause ();
		}
	}

	public void SetMiniGunFiredSound(bool check){
		if (!levelCompleted) {
			if (check) {
				// Skipping Play while the sound is already playing keeps repeated start calls from
				// restarting it.
				if (!miniGunFireSound.isPlaying) {
					miniGunFireSound.volume = soundValue;
					miniGunFireSound.Play ();
				}
			} else {
				miniGunFireSound.Stop ();
			}
		}
	}

	public void SetRocketFiredSound(bool check){
		if (check) {
			// Plays at most once until playRocketSoundOnce is cleared elsewhere; stopping does not
			// clear it, so a later start stays silent until then.
			if (!playRocketSoundOnce) {
				playRocketSoundOnce = true;
				rocketFireSound.volume = soundValue;
				rocketFireSound.Play ();
			}
		} else {
			rocketFireSound.Stop ();
		}
	}

	public void PlayEnemyDieSound(){
		enemyDieSound.volume = soundValue;
		enemyDieSound.Play ();
	}

	public void PlayBlastSound(){
		blastSound.volume = soundValue;
		blastSound.Play ();
	}

	public void PlayEnemyFireSound(){
		if (!playerDied) {
			enemyFireSound.volume = soundValue;
			enemyFireSound.pitch = Random.Range (0.86f, 1f);
			// A volume of zero skips the shot, which also avoids dividing by zero. Otherwise the
			// one-shot scale is 0.8 / volume, so the source volume times the scale is 0.8; at
			// soundValue 0.4 the scale is 2. Pitch varies between 0.86 and 1.
			if (enemyFireSound.volume > 0)
				enemyFireSound.PlayOneShot (enemyFireSound.clip, 0.8f / enemyFireSound.volume);
		}
	}

	public void PlayButtonClickSound(){
		buttonClickSound.volume = soundValue;
		buttonClickSound.Play ();
	}

	public void PlayRobotDeathSound(){
		robotDeath.volume = soundValue;
		robotDeath.Play ();
	}

	public void PlayHumanDeathSound(){
		// Volume is refreshed only while idle, and play is skipped if the sound is already playing
		// or the player has died.
		if (!death.isPlaying) {
			death.volume = soundValue;
		}
		if (!death.isPlaying && !playerDied) {
			death.Play ();
		}
	}

	public void PlayHitSound(){
		hit.volume = soundValue;
		if (!hit.isPlaying && !playerDied) {
			hit.Play ();
		}
	}

	public void PlayAttackSound(){
		attack.volume = soundValue;
		if (!attack.isPlaying && !playerDied) {
			attack.Play ();
		}
	}

	/// <summary>
	/// Cutscene setters start their track at the effect volume on true and pause it on false; the
	/// level scripts call true when a cutscene begins and false when it ends.
	/// </summary>
	public void SetCutScene1(bool check){
		if (check) {
			cutScene1.volume = soundValue;
			cutScene1.Play ();
		} else {
			cutScene1.Pause ();
		}
	}

	public void SetCutScene2(bool check){
		if (check) {
			cutScene2.volume = soundValue;
			cutScene2.Play ();
		} else {
			cutScene2.Pause ();
		}
	}

	public void SetCutScene3(bool check){
		if (check) {
			cutScene3.volume = soundValue;
			cutScene3.Play ();
		} else {
			cutScene3.Pause ();
		}
	}

	public void SetCutScene4(bool check){
		if (check) {
			cutScene4.volume = soundValue;
			cutScene4.Play ();
		} else {
			cutScene4.Pause ();
		}
	}

	public void SetCutScene6(bool check){
		if (check) {
			cutScene6.volume = soundValue;
			cutScene6.Play ();
		} else {
			cutScene6.Pause ();
		}
	}

	public void SetCutScene7(bool check){
		if (check) {
			cutScene7.volume = soundValue;
			cutScene7.Play ();
		} else {
			cutScene7.Pause ();
		}
	}

	public void SetCutScene8(bool check){
		if (check) {
			cutScene8.volume = soundValue;
			cutScene8.Play ();
		} else {
			cutScene8.Pause ();
		}
	}

	public void SetCutScene9(bool check){
		if (check) {
			cutScene9.volume = soundValue;
			cutScene9.Play ();
		} else {
			cutScene9.Pause ();
		}
	}

	public void SetIgnitionFailureSound(bool check){
		if (check) {
			ignitionFailure.volume = soundValue;
			ignitionFailure.Play ();
		} else {
			ignitionFailure.Pause ();
		}
	}

	public void PlayCarCrashSound(){
		carCrash.volume = soundValue;
		carCrash.Play ();
	}

	public void SetCarEngineSound(bool check){
		if (check) {
			carEngine.volume = soundValue;
			carEngine.Play ();
		} else {
			carEngine.Pause ();
		}
	}

	public void PlayDialogueBoxSound(){
		dialogueBox.volume = soundValue;
		dialogueBox.Play ();
	}

	public void PlayLevelCompleteSound(){
		levelComplete.volume = soundValue;
		levelComplete.Play ();
	}

	public void PlayLevelFailSound(){
		levelFail.volume = soundValue;
		levelFail.Play ();
	}

	public void PlayOuchSound(){
		ouch.volume = soundValue;
		ouch.Play ();
	}
		
	public void PlayFlyTakeOffSound(){
		flyTakeOff.volume = soundValue;
		flyTakeOff.Play ();
	}

	public void HeroTransferSound(){
		HeroTransfer.volume = soundValue;
		HeroTransfer.Play ();
	}

	public void PlayHelpSound(){
		HelpSound.volume = soundValue;
		HelpSound.Play ();
	}

	public void PlaySkatingSound(){
		SkateBoardSound.volume = soundValue;
		SkateBoardSound.Play ();
	}

	public void StopSkatingSound(){		
		SkateBoardSound.volume = soundValue;
		SkateBoardSound.Stop ();
	}

	public void PlayDeathSound(){
		DeathSound.volume = soundValue;
		DeathSound.Play ();
	}

	public void PlayFireFlam(){
		FireFlame.volume = soundValue;
		FireFlame.Play ();
	}

	public void PlayFalling(){
		FallSound.volume = soundValue;
		FallSound.Play ();
	}

	public void PlayFallingExpresion(){
		FallExpresionSound.volume = soundValue;
		FallExpresionSound.Play ();
	}

	public void PlayHornSound(){
		TrafficHorn.volume = soundValue;
		TrafficHorn.Play ();
	}



}
