/*
 * Holds a quiz question read from the "data" sub-dictionary of a payload. create loads the fields
 * and builds four Answer entries from answer_1 to answer_4 in shuffled order. Each Answer keeps
 * its original number as its ID, so isCorrect and right_answer compare IDs, not list positions.
 */
using System.Collections.Generic;

public class Question : DataObject{

	public List<Answer> Answers { get; protected set; }

	public enum TYPE{
		TEXT_4_ANSWERS,
		IMG_4_ANSWERS
	}

	public Question(){
		// right_answer is seeded with 1 on a new instance. create then replaces the whole
		// dictionary, so parsed questions keep only their stored value.
		data.Add("right_answer",1);
	}

	//because dynamo doesn't really save a real object but just fields names ...
	//this method is here to "parse" a dictionary to create the real object
	public static Question create(Dictionary<string, object> jData){
		Question instance = new Question();
		instance.data = DictionaryUtils.getDictionary(jData, "data");
		instance.SaveAnswersFromData();
		return instance;
	}

	public bool isCorrect(int answer){
		if(answer == GetRightAnswer()) return true;
		return false;
	}

	public void SaveAnswersFromData()
	{
		List<Answer> answers = new List<Answer>();

		// Four answers are always built, even when some answer texts are missing from the data.
		int numberOfAnswers = 4;
		for(int i = 1; i <= numberOfAnswers; i++)
		{
			answers.Add(new Answer(i, GetTxtAnswer(i)));
		}
		 
		// Only the display order changes. For example, if answer 3 ends up first in the list, its
		// ID is still 3.
		answers.Shuffle();
		Answers = answers;
	}

	public Category GetCategory(){
		return null;
	}

	public Question.TYPE getType(){
		// A missing or unknown type falls back to TEXT_4_ANSWERS.
		switch(getString("type")){
		case "TEXT_4_ANSWERS": return Question.TYPE.TEXT_4_ANSWERS;
		case "IMG_4_ANSWERS": return Question.TYPE.IMG_4_ANSWERS;
		} 
		return Question.TYPE.TEXT_4_ANSWERS;
    }

	public string GetCategoryId(){
		return getString("category_id");
	}
	public string GetTxtQuestion(){
		return getString("question");
	}
	public string GetTxtAnswer(int idAnswer){
		return getString("answer_" + idAnswer);
	}
	public int GetPool(){
		return getInt("pool");
	}
	public int GetRightAnswer(){
		return getInt("right_answer");
	}
	public string GetLanguageCode(){
		return getString("language_code");
	}

	public override string ToString()
	{
		return GetType() + " - id:" + getId() + " - q:" + GetTxtQuestion();
	}

	/// <summary>
	/// MultiplayerGame.RemoveQuestionsForFavouriteCategory compares this id with the favourite
	/// category.
	/// </summary>
	public int GetTopicId(){
		return getInt("topic_id");
	}
}
