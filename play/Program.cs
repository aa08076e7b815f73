using System;

namespace Play
{
    /// <summary>
    /// The console start: builds the game's scene, then reads one command a line from standard
    /// input until "quit" or the end of input (README.md lists the commands).
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var session = new Session(Console.Out);
            session.Start();
            string line;
            while (!session.Ended && (line = Console.ReadLine()) != null)
            {
                session.Execute(line);
            }
            session.End();
            return 0;
        }
    }
}
