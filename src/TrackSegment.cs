using System.Collections.Generic;

public class TrackSegment
{
    // For each piece type: its PrePieces, the piece itself, then its PostPieces.
    public static Dictionary<TrackPiece.PieceType, List<TrackPiece.PieceType>> SegmentDictionary =
        new Dictionary<TrackPiece.PieceType, List<TrackPiece.PieceType>>();

    // Called once TrackBuilder.PieceTypes holds every piece. A listed piece that the current
    // set does not define is kept as it is.
    public static void PopulateSegmentDictionary()
    {
        SegmentDictionary = new Dictionary<TrackPiece.PieceType, List<TrackPiece.PieceType>>();
        foreach (var def in TrackBuilder.PieceTypes.Values)
        {
            var segment = new List<TrackPiece.PieceType>(def.PrePieces);
            segment.Add(def.TrackType);
            segment.AddRange(def.PostPieces);
            SegmentDictionary.Add(def.TrackType, segment);
        }
    }
}
