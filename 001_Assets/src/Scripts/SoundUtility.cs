/*
 * Static shortcuts forwarding background music calls to BGMHandler.Instance; the parameterless
 * StopBgm fades out with 0.1 as the fade value.
 */
using UnityEngine;

public class SoundUtility
{
    public static void PlayBgm( int bgmId ) {
        BGMHandler.Instance.ChangeBGM( bgmId );
    }

    public static void UpdateVolume(){
        BGMHandler.Instance.UpdateVolume();
    }

    public static void StopBgm(){
        StopBgm( 0.1f );
    }

    public static void StopBgm( float fadeout_spd) {
        BGMHandler.Instance.FadeOutBGM(fadeout_spd);
    }
    
    public static void StopBgmImmediately() {
        BGMHandler.Instance.StopBGM();
    }

    
}
