/*
 * Declines the multiplayer challenge named by the injected gameId. Only after the server confirms
 * the decline does it request the game list again.
 */
using strange.extensions.command.impl;

namespace QuadaTix.Framework
{
    public sealed class DeclineDefyGameCommand : strange.extensions.command.impl.Command
    {

        [Inject]
        public string gameId { get; set; }

        public DeclineDefyGameCommand() {}

        public override void Execute()
        {
            TaskGameDefyDecline task = MonoSingleton<RequestManager>.Instance.DefyMultiplayerDecline(gameId);
            // This is attached before execute so the success callback is in place when the request
            // starts.
            task.onTaskSucceeded += delegate(Task sender)
            {
                MonoSingleton<RequestManager>.Instance.GetGames();
            };
            task.execute();
        }
    }
}
