/*
 * Implements the fifty-fifty joker. The base class checks the joker type and charges the resource,
 * then calls Activate. Activate hides two wrong answers of the current question, updates the
 * answer display, plays a sound, marks the fifty-fifty tutorial key and logs the use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using strange.extensions.command.impl;

namespace QuadaTix.Framework
{
	public class UseFiftyFiftyJokerCommand : UseJokerCommand
	{
		public UseFiftyFiftyJokerCommand ()
		{
			JokerResource = ResourceType.FiftyFiftyJoker;
			MyJokerType = JokerType.FiftyFifty;
		}
		
		[Inject]
		public JokerType CurJokerType { get; set; }

		[Inject]
		public UpdateAnswersSignal UpdateAnswers { get; set; }

		
		public override void Execute()
		{
			// Check returns without acting unless the injected joker type is FiftyFifty and the
			// user is premium or can pay one joker.
			Check(CurJokerType);
		}
		
		public override void Activate()
		{
			List<Answer> twoRandomAnswers = GetTwoRandomAnswers();
			Question currentQuestion = CurrentGameModel.Instance.GetGame().GetCurrentQuestion();

			// Answers are matched to the picked list with Contains, so they are hidden only if the
			// same Answer objects are found in the question's list.
			foreach (Answer answer in currentQuestion.Answers) 
			{
				if(twoRandomAnswers.Contains(answer)) 
				{
					answer.IsVisible = false;
				}
			}
			MonoSingleton<SoundManager>.Instance.Play("EliminateQuestions", SoundManager.SoundType.Soundeffect);
			UpdateAnswers.Dispatch ();
			Singleton<DataManagement>.Instance.Set(Config.KeyTutorial5050Joker, 1);
			MonoSingleton<Analytics>.Instance.GameplayEvent("UseJoker5050");
		}
		
		/// <summary>
		/// Takes a copy of the answers and removes the right answer from it, then removes one more
		/// answer at the index the random generator returns for 3. With four answers, three wrong
		/// ones remain after the first removal. If the generator gives an index from 0 to 2, two
		/// wrong answers are left to hide.
		/// </summary>
		private List<Answer> GetTwoRandomAnswers()
		{
			Question currentQuestion = CurrentGameModel.Instance.GetGame().GetCurrentQuestion();
			List<Answer> answers = currentQuestion.Answers.ToList();
			int rightAnswerId = currentQuestion.GetRightAnswer();
			for (int i = answers.Count - 1; i >= 0; i--) 
			{
				Answer answer = answers[i];
				if(answer.ID == rightAnswerId) 
				{
					answers.RemoveAt(i);
					break;
				}
			}
			int index = Singleton<RandomGenerator>.Instance.Next(3);
			answers.RemoveAt(index);

			return answers;
		}
	}
}
