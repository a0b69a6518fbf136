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

    public void Analyze()
    {
        checkEnemySkill();
        checkMonster();
    }

    private void checkEnemySkill()
    {
        EnemySkill = MissionGlobal.Mission.MissionInfo.EnemySkillEnabled;

        List<EnemyTeamInfo> enemies = MissionGlobal.Mission.EnemyList;

        for (int enemyIndex = 0; enemyIndex < enemies.Count; enemyIndex++)
        {
            EnemyTeamInfo enemy = enemies[enemyIndex];
            for (int i = 0; i < enemy.Count(); i++)
            {
                EnemyMonsterInfo monster = enemy.GetMonster(i);
                if (monster.HasEnemySkill)
                {
                    switch (monster.EnemySkillId)
                    {
                        case (int)MonsterSkillServerId.Bomb:
                            {
                                Bomb = true;
                                break;
                            }
                        case (int)MonsterSkillServerId.BombHalfDeath:
                            {
                                BombHalfDeath = true;
                                break;
                            }
                        case (int)MonsterSkillServerId.BombConfusion:
                            {
                                BombConfusion = true;
                                break;
                            }
                        case (int)MonsterSkillServerId.BombPoison:
                            {
                                BombPoison = true;
                                break;
                            }
                        case (int)MonsterSkillServerId.BombHighPoison:
                            {
                                BombHighPoison = true;
                                break;
                            }
                        case (int)MonsterSkillServerId.BombSleep:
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
            switch (monster.Attribute)
            {
                case (int)MONSTER_ATTRIBUTE.FIRE:
                    {
                        MonsterFire = true;
                        break;
                    }
                case (int)MONSTER_ATTRIBUTE.WATER:
                    {
                        MonsterWater = true;
                        break;
                    }
                case (int)MONSTER_ATTRIBUTE.TREE:
                    {
                        MonsterTree = true;
                        break;
                    }
                case (int)MONSTER_ATTRIBUTE.LIGHT:
                    {
                        MonsterLight = true;
                        break;
                    }
                case (int)MONSTER_ATTRIBUTE.DARK:
                    {
                        MonsterShadow = true;
                        break;
                    }
                case (int)MONSTER_ATTRIBUTE.NONE:
                    {
                        MonsterNothing = true;
                        break;
                    }
            }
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
