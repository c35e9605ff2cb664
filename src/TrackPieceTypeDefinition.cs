using System.Collections.Generic;

public enum TrackPieceTypeCategory
{
    kTrackPieceCategoryNormal,
    kTrackPieceCategoryEnvironmentSetTransitionStart,
    kTrackPieceCategoryEnvironmentSetTransitionEnd,
    kTrackPieceCategoryEnvironmentTransitionStart,
    kTrackPieceCategoryEnvironmentTransitionEnd,
}

public class TrackPieceTypeDefinition
{
    public TrackPiece.PieceType TrackType;
    public TrackPieceTypeCategory TrackCategory;
    public int EnvironmentSet;
    public int Environment;
    public int DifficultyLevel;

    // An ordinary piece can be chosen; zero odds together with
    // AllowInRegularRotation = false keep a piece out of ordinary selection.
    public float SelectionOdds = 1.0f;
    public bool AllowInRegularRotation = true;

    public bool IsBalloon;
    public bool IsCloudsJunction;
    public bool IsTransitionTunnel;
    public TrackPiece.PieceType AfterJunctionPiece;
    public TrackPiece.PieceType AlternateAfterJunctionPiece;

    // Pieces queued before and after this one: together they make its segment.
    public List<TrackPiece.PieceType> PrePieces = new List<TrackPiece.PieceType>();
    public List<TrackPiece.PieceType> PostPieces = new List<TrackPiece.PieceType>();

    // Variation name (e.g. "oz_bc_entrance_a") with its value.
    public Dictionary<string, float> Variations = new Dictionary<string, float>();

    public void AddVariation(string name, float value)
    {
        Variations[name] = value;
    }
}
