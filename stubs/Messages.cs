// Stand-in for the Messages program that the updater installs and starts:
// it appends "Messages started" to messages.log in its working folder and exits.
using System.IO;

class Messages
{
    static void Main()
    {
        File.AppendAllText("messages.log", "Messages started\n");
    }
}
