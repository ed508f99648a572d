/// <summary>
/// 小计时器 (PlayerManager keeps one for the crouch; nothing reads it yet).
/// </summary>
public class MiniTimer
{
}
