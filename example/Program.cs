// The host's part, in place of Unity and its scenes: reads commands from standard input, one a line
// (README.md lists them), hands each to Host, and prints an exception as Unity logs it.
using System;
using UnityEngine;

var host = new Host();
string line;
while ((line = Console.ReadLine()) != null)
{
	try
	{
		host.Handle(line);
	}
	catch (Exception e)
	{
		Debug.Log(e.GetType().Name + ": " + e.Message);
	}
}
