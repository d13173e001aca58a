using System.Collections.Generic;

namespace EvriDor.Managers
{
    /// <summary>
    /// Marks a class that registers for logic messages.
    /// </summary>
    public interface IMsgReceiver
    {
    }

    public delegate void LogicMsgCallback(params object[] args);

    /// <summary>
    /// Passes a logic message to every callback registered under its name.
    /// </summary>
    public static class MsgDispatcher
    {
        private static readonly Dictionary<string, List<LogicMsgCallback>> callbacks = new Dictionary<string, List<LogicMsgCallback>>();

        public static void RegisterLogicMsg(IMsgReceiver receiver, string msgName, LogicMsgCallback callback)
        {
            if (!callbacks.ContainsKey(msgName))
            {
                callbacks[msgName] = new List<LogicMsgCallback>();
            }
            callbacks[msgName].Add(callback);
        }

        public static void SendLogicMsg(string msgName, params object[] args)
        {
            if (callbacks.TryGetValue(msgName, out List<LogicMsgCallback> list))
            {
                foreach (LogicMsgCallback callback in list.ToArray())
                {
                    callback(args);
                }
            }
        }
    }
}
