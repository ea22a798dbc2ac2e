namespace MyDebug
{
    /// <summary>
    /// The game's own log, written through the engine's.
    /// </summary>
    public class Debug
    {
        public static void Log(object message)
        {
            UnityEngine.Debug.Log(message);
        }
    }
}
