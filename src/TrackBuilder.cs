using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

public partial class TrackBuilder:MonoBehaviour
{
    // Singleton
    public static TrackBuilder SharedInstance = null;
	bool Envcheck;
    protected static Notify notify = null;
    public static bool PieceTypesPopulated;

    public List<TrackPiece.PieceType> PieceHistory = new List<TrackPiece.PieceType>();
    public List<TrackPiece.PieceType> QueuedPiecesToAdd = new List<TrackPiece.PieceType>();

    public const int TunnelTransitionEnvironmentSetId = 10;
    public int CurrentEnvironmentSetId
    {
        get
        {
            if (EnvironmentSetManager.SharedInstance)
            {
                return EnvironmentSetManager.SharedInstance.CurrentEnvironmentSet.SetId;
            }
            else
            {
                var defaultEnvsetId = GameProfile.SharedInstance.Player.savedEnvSet;
                // Used only when no EnvironmentSetManager exists. The "starting-envset" setting
                // takes priority, and the saved profile set is the fallback.
                return Settings.GetInt("starting-envset", defaultEnvsetId);
            }
        }
    }

    public TrackSegment DebugTrackSegment;

    public static Dictionary<TrackPiece.PieceType, TrackPieceTypeDefinition> PieceTypes;
    private List<TrackPieceTypeDefinition> pieceTypesLookupArray;
    private TrackPieceTypeDefinition[] AvailablePieceTypes;

    // Maximum number of Jumctions to allow
    public int MaxJunctions = 1;

	// Each time a junction is created, this
	// is incremented.  When it hits MaxJunctions
	// additional junction selections go away
    public int ActiveJunctions = 0;
    public int MaxActiveJunctions = 0;

	// When TrackSegment is told to EndCurrentSegment
	// it chooses a number between 0 and 1 to determine
	// if it should add a road segment or not (value is TrackSegmentChance)
    private float TrackSegmentChance;

    public bool AllowTurns;
    public bool AllowObstacles;
    public int MaxTrackPieceDifficulty;
    public bool IsFastTurnSection = false;

    // Wait some distane after a turn before creating an obstacle
    public bool AllowTurnAfterObstacle = false;
    public float DoubleObstaclePercent;

	// Min/Max distance between track pieces of the given category.
	//
	// For example, one turn every 30/60 meters and an obstacle 
	// every 20/40m would mean that any given merge track would always
	// have a rail track to switch to, etc.
	//
	// These are tuneables
    public float MinDistanceBetweenTurns = 30.0f;
    public float MaxDistanceBetweenTurns = 60.0f;
    public float MinDistanceBetweenObstacles = 20.0f;
    public float MaxDistanceBetweenObstacles = 40.0f;
    public float MinDistanceAfterTurnForObstacle = 5.0f;

    public float MinDistanceBetweenBalloons = 900.0f;
    public float MinDistanceBetweenEnvSetJunctions = 900.0f;
    public float DistanceToTurnSection = 1000.0f;
    public float DistanceToTurnSectionEnd = 100f;

    // The following are the tuneables for placing obstacle pieces
    //  - you may want different lane types between pieces or between
    // obstacle waves.
    //
    // You may prefer similar heights between track pieces and move
    // directly between them or you may perfer them on different paths
    // each with a similar height or with an increased/increased height.
    //

    // between track pieces
    public float MinDistanceBetweenTrackPieces = 250.0f;

    // limits to back to back obstacles
	public int MaxBackToBackObstacles = 2;

    // zipline variables
    public float MaxZiplineForce = 2000.0f; // max horizontal token force
    /// <summary>
    /// With these defaults, 20 segments' worth of force reaches MaxZiplineForce (20 × 100 = 2000).
    /// </summary>
    public float ZiplinePerSegmentForce = 100.0f; // horizontal force per length of zipline/track_segment

    void Awake()
    {
        // The last TrackBuilder to run Awake becomes SharedInstance.
        SharedInstance = this;

        notify = new Notify (this.GetType ().Name);
        // Runs in Awake, so CurrentEnvironmentSetId depends on whether
        // EnvironmentSetManager.SharedInstance is already assigned. If it is not, the
        // settings/profile fallback decides which world is loaded.
        PopulatePieceTypes();
        PieceTypesPopulated = true;
    }
   public void Darkforest()
    {
        Envcheck = true;
    }
    public void wimsywoods()
    {
        Envcheck = true;
    }
    public void emerland()
    {
        Envcheck = true;
    }
    public void ybr()
    {
        Envcheck = true;
    }

    public void PopulatePieceTypes()
    {
        if (PieceTypes != null)
        {
            PieceTypes = null;
        }

        // PieceTypes is static and rebuilt from empty here. Dictionary.Add throws on a duplicate
        // key, so tunnel, balloon and world populators must never register the same PieceType
        // twice.
        PieceTypes = new Dictionary<TrackPiece.PieceType, TrackPieceTypeDefinition>();

        // Tunnel transition
        if (Settings.GetBool("allow-environment-set-transition", true))
        {
            PopulateTunnelTransitionPieceTypes();
        }

        // Clouds (Balloon)
        if (Settings.GetBool("balloon-enabled", true))
        {
            PopulateBalloonPieceTypes();
        }

        // Machu
        // Wonderworld
        // Dark Forest
        // YBR
        var currentEnvSetId = CurrentEnvironmentSetId;
        // World pieces go in last, after the optional tunnel and balloon entries they may link to.
        PopulateEnvironmentSetPieces(currentEnvSetId);
        Debug.Log("Called from TrackBuilder");
        // populate segment dict after loading all pieces, i.e. the segments are guaranteed to exist
        TrackSegment.PopulateSegmentDictionary();
    }

    public void PopulateEnvironmentSetPieces(int envset)
    {
        // Only sets 0 to 4 add world pieces. Any other id, including
        // TunnelTransitionEnvironmentSetId, leaves just the tunnel and balloon entries, but the
        // lookup below is still rebuilt.
        switch (envset)
        {
            case 0:
                PopulateMachuPieceTypes();
                break;

            case 1:
                PopulateWWPieceTypes();
                break;

            case 2:
                PopulateDFPieceTypes();
                break;

            case 3:
                PopulateYBRPieceTypes();
                break;

			case 4:
				PopulateECPieceTypes();
				break;
        }

        if (AvailablePieceTypes != null)
        {
            AvailablePieceTypes = null;
        }

        // Sized from PieceTypes.Count at this moment and left empty. Entries added to PieceTypes
        // later are not counted until this or FixupForTransitionExit runs again.
        AvailablePieceTypes = new TrackPieceTypeDefinition[PieceTypes.Count];

        // For speed in checking piece types create an array
        // that can be indexed by the enumerations.  We don't
        // want a sparse array, so we create a list that
        // gets populated with nulls to allow O(1) indexing by enums
        var trackPieceTypes = Enum.GetValues(typeof(TrackPiece.PieceType));
        // The list starts with one null slot per PieceType value, so it can be indexed by enum
        // without a sparse collection. For example, 40 enum values and 12 defined pieces leave 28
        // null slots. Lookups for undefined types return null.
        pieceTypesLookupArray = new List<TrackPieceTypeDefinition>(trackPieceTypes.Length);

        for (int i = 0; i < trackPieceTypes.Length; i++)
        {
            pieceTypesLookupArray.Add(null);
        }

        // then populate the entries we know about
        foreach (var pieceType in PieceTypes.Keys)
        {
            // Using the enum cast as an index requires every PieceType value to fall in
            // 0..Length-1, the size set above.
            pieceTypesLookupArray[(int) pieceType] = PieceTypes[pieceType];
        }
    }

    public void FixupForTransitionExit()
    {
        if (AvailablePieceTypes != null)
        {
            AvailablePieceTypes = null;
        }

        // Re-sizes to the current PieceTypes.Count without filling the array or rebuilding the
        // enum lookup.
        AvailablePieceTypes = new TrackPieceTypeDefinition[PieceTypes.Count];
    }

    #region Balloon Ride

    private void PopulateBalloonPieceTypes()

    {
        // Balloon entrance
        var def = new TrackPieceTypeDefinition();
        def.TrackType = TrackPiece.PieceType.kTPBalloonEntrance;
        def.TrackCategory = TrackPieceTypeCategory.kTrackPieceCategoryEnvironmentTransitionStart;
        // Tagged with the set id read at populate time. After a set change the balloon pieces keep
        // the old id until PopulatePieceTypes runs again.
        def.EnvironmentSet = CurrentEnvironmentSetId;
        def.Environment = 9;    // clouds
        def.DifficultyLevel = 9;
        def.IsBalloon = true;
        // Zero odds together with AllowInRegularRotation = false below keep the entrance out of
        // ordinary selection.
        def.SelectionOdds = 0.0f;
        def.AddVariation("oz_bc_entrance_a", 0.0f);
        def.AllowInRegularRotation = false;
        TrackBuilder.PieceTypes.Add(def.TrackType, def);

        // Balloon Exit
        def = new TrackPieceTypeDefinition();
        def.TrackType = TrackPiece.PieceType.kTPBalloonExit;
        def.TrackCategory = TrackPieceTypeCategory.kTrackPieceCategoryEnvironmentTransitionEnd;
        def.EnvironmentSet = CurrentEnvironmentSetId;
        def.Environment = 9;    // clouds
        def.DifficultyLevel = 0;
        // The fall piece always follows the exit.
        def.PostPieces.Add(TrackPiece.PieceType.kTPBalloonFall);
        def.IsBalloon = true;
        def.AddVariation("oz_bc_exit_a", 0.0f);
        // Two short balloon straights are queued ahead of the exit.
        def.PrePieces.Add(TrackPiece.PieceType.kTPBalloonStraightShort);
        def.PrePieces.Add(TrackPiece.PieceType.kTPBalloonStraightShort);
        TrackBuilder.PieceTypes.Add(def.TrackType, def);

        // balloon straight
        def = new TrackPieceTypeDefinition();
        def.TrackType = TrackPiece.PieceType.kTPBalloonStraight;
        def.TrackCategory = TrackPieceTypeCategory.kTrackPieceCategoryNormal;
		def.AlternateAfterJunctionPiece = TrackPiece.PieceType.kTPBalloonStraightShort;
		def.AfterJunctionPiece = TrackPiece.PieceType.kTPBalloonFall;
        def.IsCloudsJunction = true;
        def.EnvironmentSet = CurrentEnvironmentSetId;
        def.Environment = 9;    // clouds
        def.DifficultyLevel = 0;
        def.IsBalloon = true;
        def.AddVariation("oz_bc_balloon_straight_a", 0.0f);
        TrackBuilder.PieceTypes.Add(def.TrackType, def);

        // balloon straight short
        def = new TrackPieceTypeDefinition();
        def.TrackType = TrackPiece.PieceType.kTPBalloonStraightShort;
        def.TrackCategory = TrackPieceTypeCategory.kTrackPieceCategoryNormal;
        def.IsCloudsJunction = false;
        def.EnvironmentSet = CurrentEnvironmentSetId;
        def.Environment = 9;    // clouds
        def.DifficultyLevel = 0;
        def.IsBalloon = true;
        def.AddVariation("oz_bc_balloon_straight_short_a", 0.0f);
        TrackBuilder.PieceTypes.Add(def.TrackType, def);
    }

    #endregion Balloon Ride

    #region Tunnel Transition

    private void PopulateTunnelTransitionPieceTypes()
    {
        // Unique to each environment.  All tunnel entrance
        // types will transition to a generic tunnel part

        // Entrance tunnel to gigantic
        var def = new TrackPieceTypeDefinition();
        def.TrackType = TrackPiece.PieceType.kTPTransitionTunnelEntrance;
        def.TrackCategory = TrackPieceTypeCategory.kTrackPieceCategoryEnvironmentSetTransitionStart;
        def.EnvironmentSet = CurrentEnvironmentSetId;
        def.Environment = 0;
        def.DifficultyLevel = 0;
        def.IsTransitionTunnel = true;
        def.AddVariation("oz_tt_entrance_a", 0.0f);
        def.PrePieces.Add(TrackPiece.PieceType.kTPBeforeTunnelTransitionEntrance);
        // Three middle pieces follow every entrance. Only kTPTransitionTunnelMiddle is queued this
        // way; Middle2 is never listed as a post piece here.
        def.PostPieces.Add(TrackPiece.PieceType.kTPTransitionTunnelMiddle);
        def.PostPieces.Add(TrackPiece.PieceType.kTPTransitionTunnelMiddle);
        def.PostPieces.Add(TrackPiece.PieceType.kTPTransitionTunnelMiddle);
        TrackBuilder.PieceTypes.Add(def.TrackType, def);

        // Exit tunnel
        def = new TrackPieceTypeDefinition();
        def.TrackType = TrackPiece.PieceType.kTPTransitionTunnelExit;
        def.TrackCategory = TrackPieceTypeCategory.kTrackPieceCategoryEnvironmentSetTransitionEnd;
        // Unlike the entrance, the exit is not tagged with the current set.
        def.EnvironmentSet = -1;
        def.Environment = 0;
        def.DifficultyLevel = 0;
        def.IsTransitionTunnel = true;
        def.AllowInRegularRotation = false;
        def.AddVariation("oz_tt_exit_a", 0.0f);
        // The exit hands off to the after-exit piece and then two flat intro straights.
        def.PostPieces.Add(TrackPiece.PieceType.kTPAfterTunnelTransitionExit);
        def.PostPieces.Add(TrackPiece.PieceType.kTPStraightFlatIntro);
        def.PostPieces.Add(TrackPiece.PieceType.kTPStraightFlatIntro);
        TrackBuilder.PieceTypes.Add(def.TrackType, def);

        // One tunnel type
        def = new TrackPieceTypeDefinition();
        def.TrackType = TrackPiece.PieceType.kTPTransitionTunnelMiddle;
        def.TrackCategory = TrackPieceTypeCategory.kTrackPieceCategoryNormal;
        // Middles belong to the tunnel's own set id (10), not to a world set.
        def.EnvironmentSet = TunnelTransitionEnvironmentSetId;
        def.Environment = 0;
        def.DifficultyLevel = 0;
        def.IsTransitionTunnel = true;
        def.AddVariation("oz_tt_slightleft_down_a", 0.0f);
        TrackBuilder.PieceTypes.Add(def.TrackType, def);

        // One tunnel type
        def = new TrackPieceTypeDefinition();
        def.TrackType = TrackPiece.PieceType.kTPTransitionTunnelMiddle2;
        def.TrackCategory = TrackPieceTypeCategory.kTrackPieceCategoryNormal;
        def.EnvironmentSet = TunnelTransitionEnvironmentSetId;
        def.Environment = 0;
        def.DifficultyLevel = 0;
        def.IsTransitionTunnel = true;
        def.AddVariation("oz_tt_slightright_up_a", 0.0f);
        TrackBuilder.PieceTypes.Add(def.TrackType, def);
    }

    #endregion Tunnel Transition

    private void PopulateSimplifiedWWPieceTypes()
    {
        TrackPieceTypeDefinition def;

        // Straight
        def = new TrackPieceTypeDefinition();
        def.TrackType = TrackPiece.PieceType.kTPStraightFlat;
        def.TrackCategory = TrackPieceTypeCategory.kTrackPieceCategoryNormal;
        def.EnvironmentSet = 1;
        def.Environment = 0;
        def.DifficultyLevel = 0;
        def.AddVariation("oz_ww_cliffs_straight_a", 0.0f);
        TrackBuilder.PieceTypes.Add(def.TrackType, def);
    }

    #region Environment Sets

    private void PopulateMachuPieceTypes()
    {
        PopulateEnvironmentSetPieceTypes(0, "oz_machu", "straight");
    }

    private void PopulateWWPieceTypes()
    {
        PopulateEnvironmentSetPieceTypes(1, "oz_ww", "cliffs_straight");
    }

    private void PopulateDFPieceTypes()
    {
        PopulateEnvironmentSetPieceTypes(2, "oz_df", "straight");
    }

    private void PopulateYBRPieceTypes()
    {
        PopulateEnvironmentSetPieceTypes(3, "oz_ybr", "straight");
    }

    private void PopulateECPieceTypes()
    {
        PopulateEnvironmentSetPieceTypes(4, "oz_ec", "straight");
    }

    // The world's own pieces that the tunnel and balloon entries link to, and its straight.
    private void PopulateEnvironmentSetPieceTypes(int envset, string prefix, string straight)
    {
        TrackPieceTypeDefinition def;

        // Straight
        def = new TrackPieceTypeDefinition();
        def.TrackType = TrackPiece.PieceType.kTPStraightFlat;
        def.TrackCategory = TrackPieceTypeCategory.kTrackPieceCategoryNormal;
        def.EnvironmentSet = envset;
        def.Environment = 0;
        def.DifficultyLevel = 0;
        def.AddVariation(prefix + "_" + straight + "_a", 0.0f);
        TrackBuilder.PieceTypes.Add(def.TrackType, def);

        // Intro straight, after the tunnel exit
        def = new TrackPieceTypeDefinition();
        def.TrackType = TrackPiece.PieceType.kTPStraightFlatIntro;
        def.TrackCategory = TrackPieceTypeCategory.kTrackPieceCategoryNormal;
        def.EnvironmentSet = envset;
        def.Environment = 0;
        def.DifficultyLevel = 0;
        def.AddVariation(prefix + "_straight_intro_a", 0.0f);
        TrackBuilder.PieceTypes.Add(def.TrackType, def);

        // Before the tunnel entrance
        def = new TrackPieceTypeDefinition();
        def.TrackType = TrackPiece.PieceType.kTPBeforeTunnelTransitionEntrance;
        def.TrackCategory = TrackPieceTypeCategory.kTrackPieceCategoryNormal;
        def.EnvironmentSet = envset;
        def.Environment = 0;
        def.DifficultyLevel = 0;
        def.AddVariation(prefix + "_before_tunnel_entrance_a", 0.0f);
        TrackBuilder.PieceTypes.Add(def.TrackType, def);

        // After the tunnel exit
        def = new TrackPieceTypeDefinition();
        def.TrackType = TrackPiece.PieceType.kTPAfterTunnelTransitionExit;
        def.TrackCategory = TrackPieceTypeCategory.kTrackPieceCategoryNormal;
        def.EnvironmentSet = envset;
        def.Environment = 0;
        def.DifficultyLevel = 0;
        def.AddVariation(prefix + "_after_tunnel_exit_a", 0.0f);
        TrackBuilder.PieceTypes.Add(def.TrackType, def);

        // Fall from the balloon back onto the world
        def = new TrackPieceTypeDefinition();
        def.TrackType = TrackPiece.PieceType.kTPBalloonFall;
        def.TrackCategory = TrackPieceTypeCategory.kTrackPieceCategoryNormal;
        def.EnvironmentSet = envset;
        def.Environment = 0;
        def.DifficultyLevel = 0;
        def.AddVariation(prefix + "_balloon_fall_a", 0.0f);
        TrackBuilder.PieceTypes.Add(def.TrackType, def);
    }

    #endregion Environment Sets
}
