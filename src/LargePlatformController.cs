/// <summary>
/// The large platform lift, which rises as the small one does.
/// </summary>
public class LargePlatformController : SmallPlatformLifter
{
}
