/*
 * Console tool that builds a CDSLib from up to three command-line arguments, checks the server
 * with TestConnection, then reads a username and a new comment and hands both to
 * EditUserCommentForOneUser. It returns -1 when the connection test fails or anything throws, and
 * 0 otherwise.
 */
using System;
using IpPbx.Samples.Shared;

namespace IpPbx.EditUser
{
    internal class Program
    {
        private static CDSLib cdsLib;

        private static int Main(string[] args)
        {
            String username;
            String comment;

            try
            {
                // The argument count picks the CDSLib constructor overload; four or more arguments
                // fall through to the parameterless one.
                if (args.Length == 3)
                {
                    cdsLib = new CDSLib(args[0], args[1], args[2]);
                }
                else if (args.Length == 2)
                {
                    cdsLib = new CDSLib(args[0], args[1]);
                }
                else if (args.Length == 1)
                {
                    cdsLib = new CDSLib(args[0]);
                }
                else
                {
                    cdsLib = new CDSLib();
                }

                // Testing first means the user is never prompted for input when the server is
                // unreachable.
                if (cdsLib.TestConnection() == false)
                {
                    Console.WriteLine("Connection Test for Server '{0}' failed", cdsLib.ServerName);
                    Console.WriteLine("Press any key to proceed...");
                    Console.ReadLine();
                    return -1;
                }

                Console.Write("Please enter a username: ");
                username = Console.ReadLine();
                Console.Write("Please enter the new comment for the user: ");
                comment = Console.ReadLine();

                cdsLib.EditUserCommentForOneUser(username, comment);

                Console.WriteLine("Process completed");
                Console.WriteLine("Press any key to proceed...");
            }

            catch (Exception exc)
            {
                // Any failure from construction, the test or the edit lands here, and formatting
                // the exception prints its full ToString text, including the stack trace.
                Console.WriteLine("Exception catched: {0}", exc);
                Console.ReadLine();
                return -1;
            } 
            return 0;
        }
    }
}
