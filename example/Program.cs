// The start: plays the engine's part. Loads "Menu", reads one command a line, runs the frames between
// them (a frame passes before each) and prints a status line after each.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    const string help = "commands: hold <axis> <value> | hold <key> | release <axis or key> | press <button or key> | wait <seconds> | click <button> | type <text> | quit";

    public static void Main()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        Debug.echo = false;
        Scenes.Load("Menu");
        Status();
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Engine.Frame();
            string[] words = line.Trim().Split(' ', 2);
            string arg = words.Length > 1 ? words[1] : "";
            string[] args = arg.Split(' ');
            switch (words[0])
            {
                case "hold":
                    if (Enum.TryParse(args[0], out KeyCode key)) Input.SetKey(key, true);
                    else Input.SetAxis(args[0], float.Parse(args[1], CultureInfo.InvariantCulture));
                    break;
                case "release":
                    if (Enum.TryParse(args[0], out key)) Input.SetKey(key, false);
                    else Input.SetAxis(args[0], 0f);
                    break;
                case "press": Input.Press(arg); Engine.Frame(); break;
                case "wait": Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
                case "click":
                    GameObject target = GameObject.Find(arg);
                    if (target && target.GetComponent<Button>()) target.GetComponent<Button>().onClick.Invoke();
                    else Debug.Log("no active button " + arg);
                    Engine.Frame();
                    break;
                case "type":
                    InputField field = UnityEngine.Object.FindObjectOfType<InputField>();
                    if (field) field.text = arg; else Debug.Log("no input field");
                    Engine.Frame();
                    break;
                case "quit": quit = true; break;
                default: Console.WriteLine(help); continue;
            }
            Status();
        }
    }

    static void Status()
    {
        Text health = UnityEngine.Object.FindObjectOfType<HealthLabel>()?.GetComponent<Text>();
        Text axes = UnityEngine.Object.FindObjectOfType<AxeLabel>()?.GetComponent<Text>();
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        string where = player ? player.transform.position + (player.transform.localScale.x < 0 ? " facing left" : " facing right") : "-";
        Console.WriteLine("[" + SceneManager.GetActiveScene().name + "] " + (health ? health.text : "-") + " | " + (axes ? axes.text : "-")
            + " | player " + where + " | " + (Time.timeScale == 0f ? "paused" : "running") + " | " + string.Join("; ", Debug.logged));
        Debug.logged.Clear();
    }
}
