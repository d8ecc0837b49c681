namespace VFPScripting.Log;

/// <summary>
/// Debugging help class.
/// </summary>
public static class LogToFile
{
    /// <summary>
    /// Gets or sets filename where examples for issues found would be logged to.
    /// </summary>
    public static string FileName { get; set; } = "greska.txt";

    /// <summary>
    /// Method logs example code for VFP to C# transpilation.
    /// </summary>
    /// <param name="message">issue found example.</param>
    public static void Log(string message)
    {
        using StreamWriter writer = new (FileName, true);
        // Day-first timestamp, for example 05.03.2024 14:07:09, followed by ": " and the message.
        string timestamp = DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss");
        writer.WriteLine(string.Format("{0}: {1}", timestamp, message));
    }
}
