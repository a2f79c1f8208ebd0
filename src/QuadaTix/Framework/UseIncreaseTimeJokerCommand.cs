/*
 * Implements the time joker. Once the base class has checked the type and charged the resource, it
 * plays a sound, adds 10 to the game time and marks the time joker tutorial key.
 */
using strange.extensions.command.impl;

namespace QuadaTix.Framework
{
	public class UseIncreaseTimeJokerCommand : UseJokerCommand
	{
		public UseIncreaseTimeJokerCommand () 
		{
			JokerResource = ResourceType.IncreaseTimeJoker;
			MyJokerType = JokerType.IncreaseTimer;
		}


		[Inject]
		public JokerType CurJokerType {get;set;}

		[Inject]
		public GameAddTimeSignal GameAddTimeSignal { get; set; }

		public override void Execute()
		{
			Check (CurJokerType);
		}

		public override void Activate()
		{
			MonoSingleton<SoundManager>.Instance.Play("AddTime", SoundManager.SoundType.Soundeffect);
			// The 10 goes out as the signal payload; the signal's handler applies it to the game
			// time.
			GameAddTimeSignal.Dispatch(10f);
			Singleton<DataManagement>.Instance.Set(Config.KeyTutorialTimeJoker, 1);
			MonoSingleton<Analytics>.Instance.GameplayEvent("UseJokerTime");
		}
	}
}
