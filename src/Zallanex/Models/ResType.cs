/*
 * Seven resource types numbered 1 to 7. The value zero is unnamed.
 */
namespace Zallanex.Models
{
  public enum ResType
  {
    Heart = 1,
    Puck = 2,
    Cash = 3,
    Money = 4,
    Gold = 5,
    Energy = 6,
    Experience = 7
  }
}
