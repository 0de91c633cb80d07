// Does the host's part that a scene does in a game, through the stand-in for Unity in stubs/: makes
// the controller and fills its fields, with each text's own field name as its placeholder string.
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
    public readonly PrologueController controller = new PrologueController();
    public readonly Engine engine;
    readonly TextMeshProUGUI[] texts;

    public Host(float textSpeed)
    {
        var fields = typeof(PrologueController).GetFields().Where(field => field.FieldType == typeof(TextMeshProUGUI));
        foreach (var field in fields) field.SetValue(controller, new TextMeshProUGUI { text = field.Name });
        texts = fields.Select(field => (TextMeshProUGUI)field.GetValue(controller)).ToArray();
        controller.inputField = new InputField();
        controller.textSpeed = textSpeed;
        engine = new Engine(controller);
        engine.Frame();
    }

    /// <summary>
    /// Puts the line into the input field, plays one frame with Enter down, then frames until no
    /// coroutine is waiting.
    /// </summary>
    public void Enter(string line)
    {
        controller.inputField.text = line;
        engine.Frame(KeyCode.Return);
        engine.FramesUntilIdle();
    }

    /// <summary>
    /// The visible part of each text that shows any.
    /// </summary>
    public string[] Screen()
    {
        return texts.Select(text => text.text.Substring(0, Math.Min(text.maxVisibleCharacters, text.text.Length)))
            .Where(visible => visible.Length > 0).ToArray();
    }

    static void Main()
    {
        var host = new Host(0.05f);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            host.Enter(line);
            Console.WriteLine("> " + line);
            foreach (var visible in host.Screen()) Console.WriteLine("  " + visible);
        }
    }
}
