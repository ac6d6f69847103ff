/*
 * Prints each command-line argument as given, then percent-encoded, then percent-decoded.
 */
using System;
using WindowsApplication1;

foreach (string arg in args)
{
    Console.WriteLine(arg);
    Console.WriteLine(MainModule.Url_Encode(arg));
    Console.WriteLine(MainModule.Url_Decode(arg));
}
