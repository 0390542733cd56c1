/*
 * Starts the game through Player, steps ten more frames, then exits 0 if initialization arrived,
 * else 1.
 */
using System;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			bool started = Host.Player.Start();
			PlayerLoop.Run(10);
			Console.WriteLine(started ? "Game started: backend initialized." : "Game did not start.");
			return started ? 0 : 1;
		}
	}
}
