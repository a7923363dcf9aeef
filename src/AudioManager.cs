/*
 * Keeps one scene-surviving set of music sources and sound-effect clips behind a static Instance.
 * Sound effects go through sfxSource with PlayOneShot, so overlapping effects layer on one source.
 * Each play method first checks its clip, often sfxSource, and the effects flag. The level layer
 * methods queue music sources at volume 0, and Update raises their shared volume until it reaches
 * 1. Arrays of clip variants are played through a weighted random pick.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour {

  private static AudioManager _instance = null;

  public static AudioManager Instance {
    get { return _instance; }
  }

  void Awake() {
    // Each Awake overwrites the reference, so the newest AudioManager becomes Instance; UIManager
    // only creates one when Instance is null.
    _instance = this;
    DontDestroyOnLoad(gameObject);
  }

  void Start() {
  }

  void Update() {
    // The fade runs only while sources are queued and below full volume; at 0.5 per second it
    // takes about two seconds from silence. The option flags are not checked here, so disabling
    // music does not stop a fade already under way.
    if (sourceList.Count > 0 && currentSoundVolume < 1) {
      currentSoundVolume += Time.deltaTime * currentSoundVolumeSpeed;   
      for (int i = 0; i < sourceList.Count; i++) {
        sourceList[i].volume = currentSoundVolume;
      }
      if (currentSoundVolume >= 1) {
        // Emptying the list ends the fade, so later frames leave those volumes alone.
        sourceList = new List<AudioSource>();
      }
    }
  }

  void OnDestroy() {
    _instance = null;
  }

  // MUSIC
  public AudioSource menuMusic;
  public AudioSource Marimba;
  public AudioSource Rainstorm; 
  public AudioSource Tribal; 

  // Level 02
  public AudioSource MarimbaAddOn;
  public AudioSource Theremin;
  public AudioSource Tribal02;

  // Level 03
  public AudioSource Harp;
  public AudioSource KickSnare;

  // INTENSITY
  public AudioSource ExtraDroop;
  public AudioSource NearDeath;

  // SPECIAL TRACKS
  public AudioSource playersStep;

  // DYNAMIC SOURCE
  public AudioSource sfxSource;

  // SFX
  private float currentSoundVolume;
  /// <summary>
  /// Volume gained per second during a layer fade-in.
  /// </summary>
  private float currentSoundVolumeSpeed = 0.5f;
  private List<AudioSource> sourceList = new List<AudioSource>();

  public AudioClip[] onionCut;
  public AudioClip[] grassRuffling;
  public AudioClip bridgeShowing;
  public AudioClip swordSwoosh;
  public AudioClip[] swordHitStone;
  public AudioClip playerHit;
  public AudioClip playerDeath;
  public AudioClip playerHitFireball;

  public AudioClip minonIdle;
  public AudioClip minionBite;
  public AudioClip[] minionDying;
  public AudioClip minionBunnieCry;

  public AudioClip turretCutHead;
  public AudioClip turretBunnies;

  public AudioClip helmetWalking;
  public AudioClip helmetDying;

  public AudioClip chargerRush;

  // OPTIONS
  public bool isSoundEffectsEnabled = true;
  /// <summary>
  /// These flags are read only when a sound is requested; sounds already playing are not stopped.
  /// </summary>
  public bool isMusicEnabled = true;

  private void playRandomSoundArray(AudioClip[] sources, AudioSource player) {
    // An empty array plays nothing; a null array is screened out by the callers.
    if (sources.Length > 0) {
      // With 3 clips: division is 33 and total is 3, and rnd runs 0 to 99. Below 33 picks clip 0,
      // below 66 picks clip 1, and the last clip also takes the leftover range, here 66 to 99.
      int division = 100 / sources.Length;
      int total = 100 / division;
      int rnd = Random.Range(0, 100);
      for (int i = 0; i < total; i++) {
        if (rnd < (division + (i * division)) || i == total - 1) {
          player.PlayOneShot(sources[i], 1f);
          break;
        }
      }
    }
  }

  // LEVEL MUSIC SETUP
  public void playLevel02Layers() {
    // The layers are queued only when all three sources are assigned. Replacing the list drops any
    // unfinished fade, and volume restarts at 0. Only volumes are changed here; the sources are
    // not started.
    if (MarimbaAddOn != null && Theremin != null && Tribal02 != null && isMusicEnabled) {
      sourceList = new List<AudioSource>();
      sourceList.Add(MarimbaAddOn);
      sourceList.Add(Theremin);
      sourceList.Add(Tribal02);
      currentSoundVolume = 0;
    }
  }

  public void playLevel03Layers() {
    // Same as the level 2 setup, with two layers.
    if (Harp != null && KickSnare != null && isMusicEnabled) {
      sourceList = new List<AudioSource>();
      sourceList.Add(Harp);
      sourceList.Add(KickSnare);
      currentSoundVolume = 0;
    }
  }


  public void playAboutDie() {
  }

  // PLAYER GRAB
  public void playGrassRuffling() {
    if (grassRuffling != null && sfxSource != null && isSoundEffectsEnabled) {
      playRandomSoundArray(grassRuffling, sfxSource);
    }
  }

  public void playOnionCut() {
    if (onionCut != null && isSoundEffectsEnabled) {
      playRandomSoundArray(onionCut, sfxSource);
    }
  }

  // PLAYER EVENTS
  public void playBridgeShowing() {
    if (bridgeShowing != null && isSoundEffectsEnabled) {
      sfxSource.PlayOneShot(bridgeShowing, 1F);
    }
  }

  public void playSwordSwoosh() {
    // Single-clip effects play once at full volume scale on the shared source.
    if (swordSwoosh != null && sfxSource != null && isSoundEffectsEnabled) {
      sfxSource.PlayOneShot(swordSwoosh, 1f);
    }
  }

  public void playSwordHitStone() {
    if (swordHitStone != null && isSoundEffectsEnabled) {
      playRandomSoundArray(swordHitStone, sfxSource);
    }
  }

  public void playPlayerHit() {
    if (playerHit != null && sfxSource != null && isSoundEffectsEnabled) {
      sfxSource.PlayOneShot(playerHit, 1f);
    }
  }

  public void playPlayerDeath() {
    if (playerDeath != null && sfxSource != null && isSoundEffectsEnabled) {
      sfxSource.PlayOneShot(playerDeath, 1f);
    }
  }
  public void playPlayerHitFireball() {
    if (playerHitFireball != null && sfxSource != null && isSoundEffectsEnabled) {
      sfxSource.PlayOneShot(playerHitFireball, 1f);
    }
  }


  // ENEMY EVENTS
  public void playMinonIdle() {
    if (minonIdle != null && sfxSource != null && isSoundEffectsEnabled) {
      sfxSource.PlayOneShot(minonIdle, 1f);
    }
  }
  public void playMinionBite() {
    if (minionBite != null && sfxSource != null && isSoundEffectsEnabled) {
      sfxSource.PlayOneShot(minionBite, 1f);
    }
  }
  public void playMinionDying() {
    if (minionDying != null && sfxSource != null && isSoundEffectsEnabled) {
      playRandomSoundArray(minionDying, sfxSource);
    }
  }
  public void playMinionBunnieCry() {
    if (minionBunnieCry != null && isSoundEffectsEnabled) {
      sfxSource.PlayOneShot(minionBunnieCry, 1f);
    }
  }

  public void playChargerRush() {
    if (chargerRush != null && isSoundEffectsEnabled) {
      sfxSource.PlayOneShot(chargerRush, 1f);
    }
  }

  public void playTurretCutHead() {
    if (turretCutHead != null && sfxSource != null && isSoundEffectsEnabled) {
      sfxSource.PlayOneShot(turretCutHead, 1f);
    }
  }
  public void playTurretBunnies() {
    if (turretBunnies != null && sfxSource != null && isSoundEffectsEnabled) {
      sfxSource.PlayOneShot(turretBunnies, 1f);
    }
  }

  public void playHelmetWalking() {
    if (helmetWalking != null && sfxSource != null && isSoundEffectsEnabled) {
      sfxSource.PlayOneShot(helmetWalking, 1f);
    }
  }
  public void playHelmetDying() {
    if (helmetDying != null && sfxSource != null && isSoundEffectsEnabled) {
      sfxSource.PlayOneShot(helmetDying, 1f);
    }
  }
}
