/*
 * Runs the game from a terminal. Main sets the scene builder and asks for the main menu. It then
 * repeats four steps until input ends: read a command, apply it with Do, run one 1/60-second
 * frame, and print the scene with Draw. A scene that a command asks for is built at the start of
 * that frame, so the next Draw already shows it.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The Unity player's part in a terminal: typed clicks and waits in, the scene drawn as text out.
/// </summary>
public static class Play
{
    public static void Main()
    {
        SceneManager.build = Scenes.Build;
        SceneManager.LoadScene("MainMenu");
        // Scenes are only built inside a frame, so without this one the first Draw would print an
        // empty scene.
        Player.Frame(1 / 60f);
        Draw();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Do(line);
            Player.Frame(1 / 60f);
            Draw();
        }
    }

    // "click X Y", "wait S", a button's name, or an object's name and a message for it.
    public static void Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A click with a missing or non-integer coordinate falls through to the later branches:
        // "click 1" has two words and sends the message "1" to an object named click.
        if (words.Length == 3 && words[0] == "click" && int.TryParse(words[1], out int x) && int.TryParse(words[2], out int y))
        {
            ButtonClicked tile = GameObject.FindObjectsOfType<ButtonClicked>().FirstOrDefault(t => t.posX == x && t.posY == y);
            tile?.gameObject.SendMessage("OnMouseDown");
        }
        else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            // The time is rounded to whole frames: "wait 0.45" runs 27 frames and "wait 0.005"
            // runs none. Main draws only once afterwards, not after each of these frames.
            for (int i = 0; i < Math.Round(seconds * 60); i++)
            {
                Player.Frame(1 / 60f);
            }
        }
        else if (words.Length == 1)
        {
            GameObject.Find(words[0])?.GetComponent<Button>()?.onClick.Invoke();
        }
        else if (words.Length == 2)
        {
            GameObject.Find(words[0])?.SendMessage(words[1]);
        }
    }

    // The grid (# dark, . light, X red), each Text, the Slider and the buttons.
    public static void Draw()
    {
        // Sorting by posY*4+posX orders the 4×4 grid row by row; for example, X 2, Y 1 sorts as 6.
        // The line break after X 3 then ends each row.
        foreach (ButtonClicked tile in GameObject.FindObjectsOfType<ButtonClicked>().OrderBy(t => t.posY * 4 + t.posX))
        {
            Color color = tile.GetComponent<SpriteRenderer>().color;
            Console.Write(color == Color.black ? "#" : color == Color.red ? "X" : ".");
            if (tile.posX == 3)
            {
                Console.WriteLine();
            }
        }
        foreach (Text text in GameObject.FindObjectsOfType<Text>())
        {
            Console.WriteLine(text.gameObject.name + ": " + text.text);
        }
        foreach (Slider slider in GameObject.FindObjectsOfType<Slider>())
        {
            Console.WriteLine(slider.gameObject.name + ": " + slider.value.ToString("0.##", CultureInfo.InvariantCulture));
        }
        Console.WriteLine("buttons: " + string.Join(" ", GameObject.FindObjectsOfType<Button>().Select(b => b.gameObject.name)));
        Console.WriteLine();
    }
}
