/*
 * Pairs a JSON object with the tasks started for it, so mapping steps chain with + and the whole
 * chain is awaited, directly or as a Task, until every added task finishes.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;

namespace CysaTo.JsonMap.Mappings
{
    public partial class JTask
        : JObject
    {
        private readonly IEnumerable<Task> _tasks;

        public JTask(JObject source)
            : this(source, new List<Task>())
        {
        }

        private JTask(JObject source, IEnumerable<Task> tasks)
            : base(source)
        {
            _tasks = tasks;
        }

        public static implicit operator Task(JTask jTask)
        {
            return Task.WhenAll(jTask._tasks);
        }

        public static JTask operator +(JTask jTask, Task task)
        {
            // A new list keeps the left operand's tasks unchanged, so callers must keep the
            // returned instance or the added task is lost from the chain.
            return new JTask(jTask, new List<Task>(jTask._tasks) {task});
        }

        public TaskAwaiter GetAwaiter()
        {
            return Task.WhenAll(_tasks).GetAwaiter();
        }
    }
}
