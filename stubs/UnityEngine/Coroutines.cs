// Stand-in for Unity's YieldInstruction, WaitForSeconds and Coroutine: values a coroutine yields to wait.
namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Engine.Routine routine;

        internal Coroutine(Engine.Routine routine)
        {
            this.routine = routine;
        }
    }
}
