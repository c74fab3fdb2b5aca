using System;
using System.Threading;
using UnityEngine;
using UsefulTool.Timers;
using UsefulTool.Tweener;

// What a caller and the host do with the library: a tween run frame by frame, then the timers.
var mover = new GameObject("Mover");
var tweener = Host.AddSerialized<TweenerPosition>(mover, ("LerpMode", "ONCE"), ("LerpType", LerpType.TIME), ("value", 0.5f),
    ("easeCurve", new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1))), ("target", new Vector3(2, 0, 0)));
// The event is created and given its listener before ActivateMovement, so it is in place however
// soon the tween ends.
tweener.LerpEndTrigger = new UnityEngine.Events.UnityEvent();
tweener.LerpEndTrigger.AddListener(() => Console.WriteLine("LerpEndTrigger raised"));
tweener.ActivateMovement();
// Seven frames of 0.1 s advance 0.7 s in all.
for (int frame = 1; frame <= 7; frame++)
{
    Host.RunFrame(0.1f);
    Console.WriteLine($"frame {frame}: position {mover.transform.position}");
}

var completing = new ExpireTimer(0.1f) { onCompleteExpire = () => Console.WriteLine("ExpireTimer 0.1 s: onCompleteExpire") };
var stopped = new ExpireTimer(5f) { onPrematureExpire = () => Console.WriteLine("ExpireTimer 5 s, Reset: onPrematureExpire") };
completing.StartNewTimer();
stopped.StartNewTimer();
// 300 ms outlasts the 0.1 s timer but not the 5 s one, which Reset then ends early.
Thread.Sleep(300);
stopped.Reset();
Thread.Sleep(100);
Console.WriteLine($"isExpired: {completing.isExpired}, {stopped.isExpired} after Reset");

var milestones = new MileStoneTimer { onAMileStoneReached = number => Console.WriteLine($"milestone {number} reached") };
milestones.AddMileStone(0.2f);
milestones.AddMileStone(0.1f);
var cronometer = new Cronometer();
milestones.StartNewTimer();
// 400 ms outlasts both milestones, 0.1 s and 0.2 s.
Thread.Sleep(400);
Console.WriteLine($"Cronometer: {cronometer.timeMilliseconds} ms elapsed");
