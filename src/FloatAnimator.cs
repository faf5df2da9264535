/// <summary>
/// Holds one public float field and has no other state or behaviour.
/// </summary>
public class FloatAnimator
{
    public float value;
}
