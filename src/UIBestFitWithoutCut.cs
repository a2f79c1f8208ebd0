/*
 * Keeps a best-fit UI Text from breaking lines inside words. Start, OnEnable and any change of the
 * text restart the search. Each restart puts the maximum size back to its value from Awake and
 * splits the text into space-separated words. A coroutine then checks, after each frame's layout,
 * whether a line begins inside a word, and lowers the size by one if so.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shrinks a Text's best-fit maximum size one step per frame until no line starts in the middle of
/// a word, or down to size 1.
/// </summary>
public class UIBestFitWithoutCut : MonoBehaviour
{
    private struct Word
    {
        /// <summary>
        /// Holds the word's first and last character indices in the text, both inclusive.
        /// </summary>
        public int startIndex;
        public int endIndex;
        public string text;

        public override string ToString()
        {
            return "Word - text:" + text + " startIndex:" + startIndex + " endIndex:" + endIndex;
        }
    }

    private Text text;
    private string tmpText;

    private List<Word> words = new List<Word>();

    private int bestFitMaxSize;

    private Coroutine sizeRoutine;

    private void Awake()
    {
        text = GetComponent<Text>();
        text.resizeTextForBestFit = true;
        // A minimum of 0 lets best fit shrink as far as the lowered maximum requires.
        text.resizeTextMinSize = 0;
        bestFitMaxSize = text.resizeTextMaxSize;

        tmpText = text.text;
    }

    private void Start()
    {
        bestFitText();
    }

    private void OnEnable()
    {
        bestFitText();
    }

    void OnDisable()
    {
        if (sizeRoutine != null) StopCoroutine(sizeRoutine);
    }

    void Update()
    {
        // Polling each frame catches text set by other code, which raises no event here.
        if (tmpText != text.text)
        {
            bestFitText();
        }
    }

    private void bestFitText()
    {
        text.resizeTextMaxSize = bestFitMaxSize;
        tmpText = text.text;
        getWords();

        if (sizeRoutine != null) StopCoroutine(sizeRoutine);
        sizeRoutine = StartCoroutine(updateSize());
    }

    private void getWords()
    {
        words.Clear();

        List<int> spacePositions = GetPositions(text.text, " ");
        // Words are the spans between single spaces. For "ab cd", the space at 2 gives "ab" (0 to
        // 1) and the tail gives "cd" (3 to 4). Two spaces in a row give an empty word whose end
        // comes before its start, so it never matches a line.
        int lastEndIndex = -1;
        Word tmpWord;
        foreach (int spacePos in spacePositions)
        {
            tmpWord = new Word();
            tmpWord.startIndex = lastEndIndex + 1;
            tmpWord.endIndex = spacePos - 1;
            tmpWord.text = text.text.Substring(tmpWord.startIndex, tmpWord.endIndex + 1 - tmpWord.startIndex);
            words.Add(tmpWord);
            lastEndIndex = spacePos;
        }

        tmpWord = new Word();
        tmpWord.startIndex = lastEndIndex + 1;
        tmpWord.endIndex = text.text.Length - 1;
        tmpWord.text = text.text.Substring(tmpWord.startIndex, tmpWord.endIndex + 1 - tmpWord.startIndex);
        words.Add(tmpWord);
    }

    private IEnumerator updateSize()
    {
        // Waits a frame so the text generator holds the layout for the current size.
        yield return null;

        TextGenerator gen = text.cachedTextGenerator;
        bool txtValid = false;
        while (!txtValid && text.resizeTextMaxSize > 1)
        {
            txtValid = true;
            foreach (UILineInfo lineInfo in gen.lines)
            {
                foreach (Word word in words)
                {
                    // A line starting after a word's first character but still within the word
                    // means the word was split; a line starting exactly at a word's start is fine.
                    if (lineInfo.startCharIdx > word.startIndex && lineInfo.startCharIdx <= word.endIndex)
                    {
                        txtValid = false;
                        break;
                    }
                }

                if (!txtValid)
                    break;
            }

            if (!txtValid)
            {
                // The search ends at size 1, where a word too long for any size stays broken.
                text.resizeTextMaxSize--;
                yield return null;
            }
        }
    }

    private List<int> GetPositions(string source, string searchString)
    {
        List<int> result = new List<int>();

        int searchStringLength = searchString.Length;
        int index = -searchStringLength;

        while (true)
        {
            index = source.IndexOf(searchString, index + searchStringLength);

            if (index == -1)
                break;

            result.Add(index);
        }

        return result;
    }
}
