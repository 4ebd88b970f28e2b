using System.Collections;
using System.Collections.Generic;

namespace Acme.Timestamps
{
    /// <summary>
    /// Runs coroutines outside any MonoBehaviour: Process runs one up to its first wait, then
    /// each Tick steps every running one. A yielded IEnumerator runs in place; any other yielded
    /// value (null too) waits for the next Tick.
    /// </summary>
    public class AsyncProcessor
    {
        private readonly List<Stack<IEnumerator>> _running = new List<Stack<IEnumerator>>();

        public bool IsRunning
        {
            get { return _running.Count > 0; }
        }

        public void Process(IEnumerator routine)
        {
            var stack = new Stack<IEnumerator>();
            stack.Push(routine);

            if (Step(stack))
            {
                _running.Add(stack);
            }
        }

        public void Tick()
        {
            // A copy, since a step may start or finish other routines.
            foreach (var stack in _running.ToArray())
            {
                if (!Step(stack))
                {
                    _running.Remove(stack);
                }
            }
        }

        private static bool Step(Stack<IEnumerator> stack)
        {
            while (stack.Count > 0)
            {
                var current = stack.Peek();

                if (!current.MoveNext())
                {
                    stack.Pop();
                    continue;
                }

                var nested = current.Current as IEnumerator;

                if (nested == null)
                {
                    return true;
                }

                stack.Push(nested);
            }

            return false;
        }
    }
}
