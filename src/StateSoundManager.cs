/*
 * Plays looping state sounds for the active player. Start caches the players reference and assigns
 * clips from SoundAssets.inst, so that instance must already be set. Each frame, Update starts or
 * stops the ghost, rock, magnet and scratch loops to match the active player's state, and stops
 * the bike source. Pausing stops every source whatever the other flags say. STOP sets _STOP, which
 * suspends the state checks and silences everything, and PLAY clears it and restores volumes from
 * preferences.
 */
using UnityEngine;

public class StateSoundManager : MonoBehaviour{
    PLAYERS players;
    public AudioSource ghostAudioSource, rockAudioSource, magnetAudioSource, scratchAudioSource, bikeSoundAudioSource;
    public float bikeSoundVol = 0.5f;
    /// <summary>
    /// When true, Update skips the per-state play and stop checks, and only the pause branch still
    /// runs. STOP sets it and PLAY clears it.
    /// </summary>
    public bool _STOP; 
    // Start is called before the first frame update
    void Start(){
        // Cached once here. Update indexes its playerScript with GameConst.activePlayerIndex every
        // frame, so that index must stay within the array.
        players = SuperManager.sp.playerManager.players;
        ghostAudioSource.clip = SoundAssets.inst.ghostBg;
        rockAudioSource.clip = SoundAssets.inst.rockBg;
        magnetAudioSource.clip = SoundAssets.inst.magnetBg;
        scratchAudioSource.clip = SoundAssets.inst.scratching;
        bikeSoundAudioSource.clip = SoundAssets.inst.bikeSound;
    }

    // Update is called once per frame
    void Update(){
        if(!_STOP){
            // With Sfx off nothing in this branch starts or stops, so sources already playing go
            // on until a pause, STOP or RESET.
            if(GameConst.pref.Sfx){
                if(GameConst.runningState != GameConst.GameRuningState.PAUSED){
                    // Each block uses the same pattern. A loop starts at the preference volume
                    // only if it is not already playing, so Play is not restarted every frame.
                    // Once the flag clears, the loop is muted and stopped. The volume is set again
                    // before Play because a stop leaves it at zero.
                    if(players.playerScript[GameConst.activePlayerIndex].playerInfo.isGhost){
                        if(!ghostAudioSource.isPlaying){
                            ghostAudioSource.volume = GameConst.pref.Volume;
                            ghostAudioSource.Play();
                        }
                    }else if(ghostAudioSource.isPlaying){
                        ghostAudioSource.volume = 0f;
                        ghostAudioSource.Stop();
                    }

                    if(players.playerScript[GameConst.activePlayerIndex].playerInfo.isRock){
                        if(!rockAudioSource.isPlaying){
                            rockAudioSource.volume = GameConst.pref.Volume;
                            rockAudioSource.Play();
                        }
                    }else if(rockAudioSource.isPlaying){
                        rockAudioSource.volume = 0f;
                        rockAudioSource.Stop();
                    }
                    
                    if(players.playerScript[GameConst.activePlayerIndex].playerInfo.isMagnet){
                        if(!magnetAudioSource.isPlaying){
                            magnetAudioSource.volume = GameConst.pref.Volume;
                            magnetAudioSource.Play();
                        }
                    }else if(magnetAudioSource.isPlaying){
                        magnetAudioSource.volume = 0f;
                        magnetAudioSource.Stop();
                    }

                    // The scratch sound follows the player being at the boundary rather than a
                    // playerInfo flag.
                    if(players.playerScript[GameConst.activePlayerIndex].playerIsAtBoundary){
                        if(!scratchAudioSource.isPlaying){
                            scratchAudioSource.volume = GameConst.pref.Volume;    
                            scratchAudioSource.Play();
                        }
                    }else if(scratchAudioSource.isPlaying){
                        scratchAudioSource.volume = 0f;
                        scratchAudioSource.Stop();
                    }
                    
                    // The bike source is stopped with loop cleared on every unpaused frame while
                    // this branch runs, so it cannot keep playing past the next Update.
                    if(bikeSoundAudioSource.isPlaying){
                        bikeSoundAudioSource.loop = false;
                        bikeSoundAudioSource.volume = 0f;
                        bikeSoundAudioSource.Stop();
                    } 
                    
                }
            }
        }
        
        // This runs even when _STOP is set or Sfx is off, so pausing always silences every source.
        if(GameConst.runningState == GameConst.GameRuningState.PAUSED){
            if(ghostAudioSource.isPlaying){
                ghostAudioSource.Stop();
                ghostAudioSource.volume = 0f;
            }

            if(rockAudioSource.isPlaying){
                rockAudioSource.Stop();
                rockAudioSource.volume = 0f;
            }

            if(magnetAudioSource.isPlaying){
                magnetAudioSource.Stop();
                magnetAudioSource.volume = 0f;
            }

            if(scratchAudioSource.isPlaying){
                scratchAudioSource.Stop();
                scratchAudioSource.volume = 0f;
            }
            
            if(bikeSoundAudioSource.isPlaying){
                bikeSoundAudioSource.loop = false;
                bikeSoundAudioSource.Stop();
                bikeSoundAudioSource.volume = 0f;
            }
            
        }
    }

    /// <summary>
    /// Stops and mutes all sources like STOP, but leaves _STOP unchanged, so Update may start loops
    /// again on the next frame.
    /// </summary>
    public void RESET(){
        bikeSoundAudioSource.loop = false;
        ghostAudioSource.Stop();
        rockAudioSource.Stop();
        magnetAudioSource.Stop();
        scratchAudioSource.Stop();
        bikeSoundAudioSource.Stop();

        ghostAudioSource.volume = 0f;
        rockAudioSource.volume = 0f;
        magnetAudioSource.volume = 0f;
        scratchAudioSource.volume = 0f;
        bikeSoundAudioSource.volume = 0f;
    }

    /// <summary>
    /// Only sets volumes and starts nothing, leaving Update to Play each loop once its state
    /// becomes true. The bike volume is scaled, so a Volume of 0.8 with bikeSoundVol at 0.5 gives
    /// 0.4.
    /// </summary>
    public void PLAY(){
        _STOP = false;
        if(GameConst.pref.Sfx){
            ghostAudioSource.volume = GameConst.pref.Volume;
            rockAudioSource.volume = GameConst.pref.Volume;
            magnetAudioSource.volume = GameConst.pref.Volume;
            scratchAudioSource.volume = GameConst.pref.Volume;
            bikeSoundAudioSource.volume = GameConst.pref.Volume * bikeSoundVol;
        }else{
            ghostAudioSource.volume = 0f;
            rockAudioSource.volume = 0f;
            magnetAudioSource.volume = 0f;
            scratchAudioSource.volume = 0f;
            bikeSoundAudioSource.volume = 0f;
        }   
    }

    /// <summary>
    /// Does the same stopping and muting as RESET and also sets _STOP, so Update will not restart
    /// any loop until PLAY is called.
    /// </summary>
    public void STOP(){
        _STOP = true;

        bikeSoundAudioSource.loop = false;

        ghostAudioSource.Stop();
        rockAudioSource.Stop();
        magnetAudioSource.Stop();
        scratchAudioSource.Stop();
        bikeSoundAudioSource.Stop();

        ghostAudioSource.volume = 0f;
        rockAudioSource.volume = 0f;
        magnetAudioSource.volume = 0f;
        scratchAudioSource.volume = 0f;
        bikeSoundAudioSource.volume = 0f;
    }
}
