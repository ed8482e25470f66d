/// <summary>
/// The killers' agent steering, which is runAI's.
/// </summary>
public class enemyAI : runAI {
}
