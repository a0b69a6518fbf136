/*
 * Scans the current mission once and records, as boolean flags, which enemy skills and which
 * player monster attributes and skills are present. Analyze runs the enemy pass and then the
 * player team pass; both read MissionGlobal.Mission, so that must be filled in first.
 */
using System;
using System.Collections.Generic;

public class MissionAnalyzer
{
    //敵スキル発動
    public bool EnemySkill;

    //爆弾有り
    public bool Bomb;

    //爆弾(半減死)有り
    public bool BombHalfDeath;

    //爆弾(混乱)有り
    public bool BombConfusion;

    //爆弾(毒)有り
    public bool BombPoison;

    //爆弾(猛毒)有り
    public bool BombHighPoison;

    //爆弾(睡眠)有り
    public bool BombSleep;

    //モンスター（火）有り
    public bool MonsterFire;

    //モンスター（水）有り
    public bool MonsterWater;

    //モンスター（木）有り
    public bool MonsterTree;

    //モンスター（光）有り
    public bool MonsterLight;

    //モンスター（闇）有り
    public bool MonsterShadow;

    //モンスター（なし）有り
    public bool MonsterNothing;

    //スキル（混乱）有り
    public bool SkillConfusion;

    //スキル（睡眠）有り
    public bool SkillSleep;

    public MissionAnalyzer()
    {

    }

    /// <summary>
    /// Flags are only ever set to true, never cleared. Calling Analyze again on the same instance
    /// keeps earlier hits, so a fresh instance is needed to reflect a different mission.
    /// </summary>
    public void Analyze()
    {
        checkEnemySkill();
        checkMonster();
    }

    private void checkEnemySkill()
    {
        // This flag copies the mission-wide setting and is independent of whether any enemy
        // monster actually has a skill.
        EnemySkill = MissionGlobal.Mission.MissionInfo.EnemySkillEnabled;

        List<EnemyTeamInfo> enemies = MissionGlobal.Mission.EnemyList;

        // Every enemy team in the list is scanned, not just the current one, so a skill anywhere
        // in the mission sets its flag.
        for (int enemyIndex = 0; enemyIndex < enemies.Count; enemyIndex++)
        {
            EnemyTeamInfo enemy = enemies[enemyIndex];
            for (int i = 0; i < enemy.Count(); i++)
            {
                EnemyMonsterInfo monster = enemy.GetMonster(i);
                if (monster.HasEnemySkill)
                {
                    // Each listed skill id sets one flag; the Confusion, Poison, HighPoison and
                    // Sleep ids set the matching Bomb-prefixed fields. Any other id sets nothing.
                    switch (monster.EnemySkillId)
                    {
                        case EnemySkillId.Bomber:
                            {
                                Bomb = true;
                                break;
                            }
                        case EnemySkillId.BomberHalfDeath:
                            {
                                BombHalfDeath = true;
                                break;
                            }
                        case EnemySkillId.Confusion:
                            {
                                BombConfusion = true;
                                break;
                            }
                        case EnemySkillId.Poison:
                            {
                                BombPoison = true;
                                break;
                            }
                        case EnemySkillId.HighPoison:
                            {
                                BombHighPoison = true;
                                break;
                            }
                        case EnemySkillId.Sleep:
                            {
                                BombSleep = true;
                                break;
                            }
                    }
                }
            }
        }
    }

    private void checkMonster()
    {
        MonsterTeamInfo team = MissionGlobal.Mission.MyMonsterTeam;
        for (int i = 0; i < team.Count(); i++)
        {
            MonsterInfo monster = team.GetMonster(i);
            // One switch runs per monster on its attribute, so a team of fire and water monsters
            // sets both flags. Unlisted attributes set nothing.
            switch (monster.Attribute)
            {
                case MonsterDefines.Attribute.A_FIRE:
                    {
                        MonsterFire = true;
                        break;
                    }
                case MonsterDefines.Attribute.A_WATER:
                    {
                        MonsterWater = true;
                        break;
                    }
                case MonsterDefines.Attribute.A_WOOD:
                    {
                        MonsterTree = true;
                        break;
                    }
                case MonsterDefines.Attribute.A_LIGHT:
                    {
                        MonsterLight = true;
                        break;
                    }
                case MonsterDefines.Attribute.A_DARK:
                    {
                        MonsterShadow = true;
                        break;
                    }
                case MonsterDefines.Attribute.A_NONE:
                    {
                        MonsterNothing = true;
                        break;
                    }
            }
            // The skill check is separate from the attribute switch, so one monster can set both
            // an attribute flag and a skill flag. Only ids 188 and 196 are matched.
            switch(monster.SkillId)
            {
                case 188:
                    {
                        SkillConfusion = true;
                        break;
                    }
                case 196:
                    {
                        SkillSleep = true;
                        break;
                    }
            }
        }
    }
}
