/*
 * Six playfield kinds numbered 0 to 5; CityMap is the default value.
 */
namespace Zallanex.ViewModels.World
{
  public enum PlayfieldStateType
  {
    CityMap = 0,
    IsometricRoom = 1,
    Match = 2,
    Comics = 3,
    Whatever = 4,
    Cheerleader = 5
  }
}
