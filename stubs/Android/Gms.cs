// Stands in for the Google Play services task bindings (Xamarin.GooglePlayServices.Tasks): Android.Gms.Tasks and Android.Gms.Extensions.
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Android.Runtime;

namespace Android.Gms.Tasks
{
    public abstract class Task : Java.Lang.Object
    {
        internal Task(System.Threading.Tasks.Task<Java.Lang.Object> work)
        {
            Work = work;
        }

        /// <summary>
        /// The work behind the task; its result is the task's result.
        /// </summary>
        internal System.Threading.Tasks.Task<Java.Lang.Object> Work { get; }
    }

    internal sealed class ResultTask : Task
    {
        internal ResultTask(System.Threading.Tasks.Task<Java.Lang.Object> work) : base(work)
        {
        }
    }
}

namespace Android.Gms.Extensions
{
    public static class TasksExtensions
    {
        public static async Task<TResult> AsAsync<TResult>(this Android.Gms.Tasks.Task task) where TResult : class, IJavaObject
        {
            return (TResult)(object)await task.Work;
        }

        public static TaskAwaiter<Java.Lang.Object> GetAwaiter(this Android.Gms.Tasks.Task task)
        {
            return task.Work.GetAwaiter();
        }
    }
}
