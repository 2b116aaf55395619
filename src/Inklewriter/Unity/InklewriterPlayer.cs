/*
 * Plays a story on screen. Start shows the opening chunk as one copy of the paragraph prefab per
 * paragraph plus one button per option, all under content. A click calls Choose, which destroys
 * the current buttons, records the option's index and shows the next chunk; the click then saves
 * the whole index list. When SceneLoadManager.loadGame is set, Start first replays the saved
 * indexes through Choose, which does not save, then clears the flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Inklewriter.Player;

namespace Inklewriter.Unity
{
    public class InklewriterPlayer : MonoBehaviour {
        public TextAsset storyJson;
        public TextBlock textBlockPrefab;
        public Button optionPrefab;
        public Transform content;
        public GameObject exitButton;

        StoryPlayer player;
        List<Option> options;
        List<Button> optionButtons = new List<Button>();
        List<int> optionIndexes = new List<int>();

        void Start()
        {
            player = new StoryPlayer(storyJson.text, new UnityMarkupConverter());
            Show(player.Start());
            if (SceneLoadManager.loadGame == true)
            {
                foreach (int index in SaveLoadManager.LoadPlayer())
                {
                    Choose(index);
                }
                SceneLoadManager.loadGame = false;
            }
        }

        void Show(Chunk chunk)
        {
            foreach (Paragraph p in chunk.Paragraphs)
            {
                Instantiate(textBlockPrefab, content).Set(p);
            }
            options = chunk.Options;
            for (int i = 0; i < options.Count; i++)
            {
                // The copy gives each listener its own value. Capturing the shared loop variable i
                // would give every button options.Count.
                int index = i;
                Button button = Instantiate(optionPrefab, content);
                button.GetComponent<Text>().text = options[i].Text;
                button.onClick.AddListener(() =>
                {
                    Choose(index);
                    SaveLoadManager.SavePlayer(optionIndexes);
                });
                optionButtons.Add(button);
            }
        }

        void Choose(int index)
        {
            foreach (Button button in optionButtons)
            {
                Destroy(button.gameObject);
            }
            optionButtons.Clear();
            optionIndexes.Add(index);
            Show(player.Choose(options[index]));
        }

        public void RestartGame()
        {
            SceneLoadManager.sceneRestart = true;
            SceneManager.LoadScene("MainMenu");
        }

        public void LoadExitButton()
        {
            exitButton.SetActive(true);
        }
    }
}
