using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;

// The host's part: each frame the keys waiting on the console become Input.inputString, a frame
// runs with the real time elapsed, and the console is redrawn in place.
var scene = new Scene( args.Contains( "endless" ) );
var log = new List<string>();
Application.logMessageReceived += ( message, _, _ ) => log.Add( message );
var frameClock = Stopwatch.StartNew();
// The console is cleared only once. Each frame then homes the cursor and overwrites, so the output
// never scrolls.
Console.Write( "\x1b[2J" );

while ( Application.isPlaying ) {
    var typed = new StringBuilder();
    while ( Console.KeyAvailable ) {
        ConsoleKeyInfo key = Console.ReadKey( true );
        if ( key.Key == ConsoleKey.Escape ) {
            scene.quitButton.Quit();
        }
        else {
            typed.Append( key.KeyChar );
        }
    }

    Input.inputString = typed.ToString();
    // Restarting after the frame makes the next delta cover this frame's drawing and the 30 ms
    // sleep.
    Host.RunFrame( (float)frameClock.Elapsed.TotalSeconds );
    frameClock.Restart();

    // Only the last four log messages show; Math.Max keeps Skip at 0 while there are fewer.
    IEnumerable<string> lines = scene.ActiveTexts()
        .Append( "camera: " + scene.camera.transform.position + " fov " + scene.camera.fieldOfView )
        .Append( "" ).Concat( log.Skip( Math.Max( 0, log.Count - 4 ) ) )
        .Append( "" ).Append( "Type either phrase. Esc quits." );
    var screen = new StringBuilder( "\x1b[H" );
    foreach ( string line in lines ) {
        // A six-digit color tag becomes a 24-bit colour code, so #33CC33 gives 38;2;51;204;51.
        // Skip(1) drops group 0, the whole match.
        string colored = Regex.Replace( line, "<color=#(..)(..)(..)>", match => "\x1b[38;2;" + string.Join( ";", match.Groups.Values.Skip( 1 ).Select( group => Convert.ToInt32( group.Value, 16 ) ) ) + "m" );
        // \x1b[K blanks what a longer line of the last frame left behind, and the \x1b[J at the
        // end does the same for leftover lines.
        screen.Append( colored.Replace( "</color>", "\x1b[0m" ) ).Append( "\x1b[K\n" );
    }

    Console.Write( screen.Append( "\x1b[J" ) );
    Thread.Sleep( 30 );
}
