/*
 * Attack is an alias of PlayerAttack (3), and Defense is an alias of EnemyAttack (2).
 */
namespace Zallanex.ViewModels
{
  public enum MatchState
  {
    None = 0,
    Facedown = 1,
    EnemyAttack = 2,
    PlayerAttack = 3,
    Attack = PlayerAttack,
    Defense = EnemyAttack
  }
}
