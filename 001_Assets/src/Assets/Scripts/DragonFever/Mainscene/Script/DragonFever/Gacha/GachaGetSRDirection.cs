/*
 * Plays extra effects for special rare results: an exclamation mark with focus lines, and a flash.
 * The exclamation mark is created once in Start and reused. The focus lines are created on each
 * call and destroyed when the exclamation animation ends. Each flash is destroyed after 5 seconds.
 * A static flag controls both effects. Start sets it to true, and the setter lets other code turn
 * it off.
 */
using System.Collections;

using UnityEngine;

public class GachaGetSRDirection : MonoBehaviour
{
    /// <summary>
    /// 演出時に使用するエフェクトオブジェクト.
    /// </summary>
    public GameObject ExclamationPrefab;
    public GameObject FocusLinePrefab;
    public GameObject EffectFlashPrefab;

    /// <summary>
    /// インスタンス化された演出オブジェクト.
    /// </summary>
    private GameObject Exclamation;
    private GameObject FocusLine;
    private GameObject EffectFlash;

    /// <summary>
    /// Static, so one value is shared by every instance; each Start sets it back to true.
    /// </summary>
    private static bool isSpecialDirection = false;
    public static bool IsSpecialDirection { set { isSpecialDirection = value; } }

    void Start ()
    {
        //演出オブジェクトを一時的に作成しておく
        Exclamation = Instantiate( ExclamationPrefab, Vector3.zero, Quaternion.identity )as GameObject;
        Exclamation.transform.parent = this.gameObject.transform;
        Exclamation.transform.localPosition = new Vector3( -150, 100, -4.5f );
        Exclamation.SetActive( false );

        isSpecialDirection = true;
    }

	public void ResetObject()
	{
		//演出オブジェクトを再度非表示にする
		Exclamation.SetActive( false );
	}

    /// <summary>
    /// びっくりマークの演出を開始する.
    /// </summary>
    public void ExclamtionDirection()
    {
        // Does nothing while the static flag is off.
        if ( !isSpecialDirection ) return;

        //演出オブジェクトを非表示にするまでコルーチンで待つ処理を開始する
        StartCoroutine( DisactiveObject() );
    }

    /// <summary>
    /// 演出オブジェクトを消す処理.
    /// </summary>
    IEnumerator DisactiveObject()
    {
        FocusLine = Instantiate( FocusLinePrefab, Vector3.zero, Quaternion.identity ) as GameObject;
        FocusLine.transform.parent = this.gameObject.transform;
        FocusLine.transform.localPosition = new Vector3( 0, 0, -4.5f );

        //演出オブジェクトを表示し、エフェクトを再生する
        Exclamation.SetActive( true );
        Animation exclamationAnim = Exclamation.GetComponent<Animation>();
        exclamationAnim.Play();

        //アニメーションが終了するまで待つ処理
        while ( exclamationAnim.isPlaying )
        {
            yield return null;
        }

        //演出オブジェクトを再度非表示にする
        Exclamation.SetActive( false );

		Destroy( FocusLine );
    }

    public void SonicWaveDirection()
    {
        // Does nothing while the static flag is off.
        if ( !isSpecialDirection ) return;

        EffectFlash = Instantiate( EffectFlashPrefab, Vector3.zero, Quaternion.identity ) as GameObject;
        EffectFlash.transform.parent = this.gameObject.transform;
        EffectFlash.transform.localPosition = new Vector3( 0, 0, -4.5f );

        Animation effectFlashAnim = EffectFlash.GetComponent<Animation>();
        effectFlashAnim.Play();

        // The flash is destroyed 5 seconds later whether or not its animation has ended; the field
        // only keeps the newest flash.
        Destroy( EffectFlash, 5.0f );
    }
}
