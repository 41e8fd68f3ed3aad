/// <summary>
/// A helicopter's gun fires as a turret does.
/// </summary>
public class helicfire : fireturrel
{
}
