/// <summary>
/// Three gender values; Unknown is zero, so it is the default value.
/// </summary>
public enum GoogleGender
{
  Unknown,
  Male,
  Female,
}
