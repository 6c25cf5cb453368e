/*
 * Runs an action on a WPF dispatcher's thread: immediately when the caller is already on that
 * thread, otherwise queued with BeginInvoke without waiting for it. A null dispatcher drops the
 * action silently.
 */
using CardUtility.CrossCutter;
using System;
using System.Windows.Threading;

namespace CardUtility.Core
{
    public static class PresenterExtensions
    {
        public static void RunOnUIThread(this IPresenter presenter, Dispatcher dispatcher, Action action)
        {
            if (dispatcher != null)
            {
                if (dispatcher.CheckAccess())
                {
                    action.Invoke();
                }
                else
                {
                    dispatcher.BeginInvoke(action, null);
                }
            }
        }
    }
}
