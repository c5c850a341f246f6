using System;
using UnityEngine;

// Plays one level as the engine would: flies the drone by the input axes, then sets the cargo
// down on the platform as the host's physics would and shows what the result window says.
var level = new Level();
Host.axes["Vertical"] = 1f;
Host.axes["Horizontal"] = 1f;
for (int step = 1; step <= 4; step++)
{
    if (step == 3) Host.axes["Vertical"] = 0f;
    Host.Frames(25);
    Console.WriteLine($"{step * 0.5f:F1} s: drone at {level.drone.transform.position}, speed {level.drone.GetComponent<Rigidbody2D>().velocity.magnitude:F2}");
}

var mark = level.endPlace.transform.FindChild("PlaceRect").position;
level.cargo.transform.position = mark + new Vector3(0.25f, 0f, 0f);
Console.WriteLine($"cargo set down at {level.cargo.transform.position}, 0.25 from the mark at {mark}");
level.endPlace.SendMessage("OnCollisionStay2D", new Collision2D(level.cargo.gameObject));
Host.Frames();
Console.WriteLine($"result window: {level.Result}; level completed: {level.manager.completed}; drone controls on: {level.drone.enabled}");
