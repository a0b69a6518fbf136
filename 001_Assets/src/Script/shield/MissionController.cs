/*
 * Defines the game-flow contract a mission controller must implement. It covers a per-frame
 * update; tap, press and release input on monster and enemy panels; drop objects reaching the
 * attack, enemy or side areas; time-up and attack-start notices; pause and phase queries; an
 * attack ratio modifier; and forced jumps to game over, final round, clear or restart.
 */
using UnityEngine;

//ゲームの進行を制御するクラス
public abstract class MissionController
{
    public abstract void OnInit();
    public abstract bool OnUpdate();

    public abstract void OnTapMonsterPanel( MonsterPanel2D  panel );
    public abstract void OnPressMonsterPanel( MonsterPanel2D  panel );
    public abstract void OnReleaseMonsterPanel( MonsterPanel2D  panel );

    public abstract void OnTapEnemyPanel( EnemyPanel2D  panel );
    public abstract void OnPressEnemyPanel( EnemyPanel2D  panel );
    public abstract void OnReleaseEnemyPanel( EnemyPanel2D  panel );

    public abstract void OnTapCoinArea( Vector3 screenPos );

    /// <summary>
    /// Drops are reported by where they land: on a monster panel, which is passed in, in the enemy
    /// area, or at the side.
    /// </summary>
    public abstract void OnAttackArea( MonsterPanel2D panel, AbstractDropObject drop );

    public abstract void OnEnemyArea( AbstractDropObject drop );

    public abstract void OnSideArea( AbstractDropObject drop );

    public abstract void OnTimeUp();

    public abstract void OnEnemyBounusCoin(DropObjectType dropObject);

    public abstract void OnStartAttackToEnemy(MonsterPanel2D panel);

    public abstract void OnStartAttackFromEnemy(EnemyPanel2D panel);

    public abstract void OnFinalize();

    // ポーズ
    public abstract void SetPause(bool pause);
    // ポーズ中か
    public abstract bool IsPause();
    // 戦闘中か
    public abstract bool IsRoundPlaying();
    // 経過報告中か
    public abstract bool IsChangeNextRoundState();
    //リザルトに飛ばせる状態か(切裂き・成功・失敗表示中：各状態のセットアップ前)か
    public abstract bool IsEndPhaseState();
    // ポーズにできるか
    public abstract bool IsPauseableState();
    // AP倍増スキルの倍率などの補正値を取得する
    public abstract float AdditionalAttackRatio();

    public abstract void ForceToGameOver();
    public abstract void ForceToFinalRound();
    public abstract void ForceToMissionClear();
    public abstract void ForceToMissionRestart();
}
