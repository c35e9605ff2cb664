// Plays the engine's part: adds a TrackBuilder to a GameObject, so that its Awake runs,
// then prints the catalogue it built.
using System;
using UnityEngine;

new GameObject().AddComponent<TrackBuilder>();

Console.WriteLine("Environment set " + TrackBuilder.SharedInstance.CurrentEnvironmentSetId);
foreach (var def in TrackBuilder.PieceTypes.Values)
{
    Console.WriteLine(def.TrackType + " (" + def.TrackCategory + ", set " + def.EnvironmentSet + ") "
        + string.Join(", ", def.Variations.Keys)
        + "\n    segment: " + string.Join(" ", TrackSegment.SegmentDictionary[def.TrackType]));
}
