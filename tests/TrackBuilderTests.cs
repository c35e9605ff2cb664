/*
 * Checks what adding a TrackBuilder builds: AddComponent runs its Awake, which is expected to fill
 * TrackBuilder.PieceTypes and TrackSegment.SegmentDictionary and give the world pieces one
 * environment set. The constructor and Dispose reset the static state that the builder reads and
 * writes, so each test starts with no settings file, no shared instances and a profile set of 0.
 * The precedence tests arrange a manager, the settings file and the profile in turn, then build
 * and check the EnvironmentSet of every world piece.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static TrackPiece.PieceType;

// The tests share static state: PieceTypes, the SharedInstances and the settings file.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TrackBuilderTests : IDisposable
{
    static readonly TrackPiece.PieceType[] WorldPieces =
        { kTPStraightFlat, kTPStraightFlatIntro, kTPBeforeTunnelTransitionEntrance, kTPAfterTunnelTransitionExit, kTPBalloonFall };
    static readonly TrackPiece.PieceType[] TunnelPieces =
        { kTPTransitionTunnelEntrance, kTPTransitionTunnelExit, kTPTransitionTunnelMiddle, kTPTransitionTunnelMiddle2 };
    static readonly TrackPiece.PieceType[] BalloonPieces =
        { kTPBalloonEntrance, kTPBalloonExit, kTPBalloonStraight, kTPBalloonStraightShort };

    public TrackBuilderTests()
    {
        // xUnit makes a new instance for each test, so this clears anything a settings file or an
        // earlier build left behind; File.Delete does nothing when the file is missing.
        Dispose();
    }

    public void Dispose()
    {
        File.Delete(Settings.FileName);
        TrackBuilder.SharedInstance = null;
        TrackBuilder.PieceTypes = null;
        TrackBuilder.PieceTypesPopulated = false;
        EnvironmentSetManager.SharedInstance = null;
        // GameProfile.SharedInstance is never replaced, so only its saved set is put back.
        GameProfile.SharedInstance.Player.savedEnvSet = 0;
    }

    static void Build()
    {
        new GameObject().AddComponent<TrackBuilder>();
    }

    static void AssertWorld(int envset)
    {
        Assert.All(WorldPieces, type => Assert.Equal(envset, TrackBuilder.PieceTypes[type].EnvironmentSet));
    }

    [Fact]
    public void AwakeBuildsCatalogueAndSegments()
    {
        var builder = new GameObject().AddComponent<TrackBuilder>();

        Assert.Same(builder, TrackBuilder.SharedInstance);
        Assert.True(TrackBuilder.PieceTypesPopulated);
        Assert.Equal(TunnelPieces.Concat(BalloonPieces).Concat(WorldPieces).OrderBy(t => t),
            TrackBuilder.PieceTypes.Keys.OrderBy(t => t));
        // The segment is PrePieces, then the piece, then PostPieces: one pre-piece, the entrance,
        // then three middle pieces.
        Assert.Equal(new[] { kTPBeforeTunnelTransitionEntrance, kTPTransitionTunnelEntrance,
                kTPTransitionTunnelMiddle, kTPTransitionTunnelMiddle, kTPTransitionTunnelMiddle },
            TrackSegment.SegmentDictionary[kTPTransitionTunnelEntrance]);
    }

    [Fact]
    public void ManagerSetWinsOverSettingAndProfile()
    {
        File.WriteAllText(Settings.FileName, "starting-envset=2\n");
        GameProfile.SharedInstance.Player.savedEnvSet = 3;
        // AddComponent runs the manager's Awake, which sets SharedInstance; only then can the
        // builder see set 4.
        new GameObject().AddComponent<EnvironmentSetManager>().CurrentEnvironmentSet.SetId = 4;
        Build();
        AssertWorld(4);
    }

    [Fact]
    public void SettingWinsOverProfile()
    {
        File.WriteAllText(Settings.FileName, "balloon-enabled=true\nstarting-envset=2\n");
        GameProfile.SharedInstance.Player.savedEnvSet = 3;
        Build();
        AssertWorld(2);
    }

    [Fact]
    public void ProfileDecidesWithoutManagerOrSetting()
    {
        GameProfile.SharedInstance.Player.savedEnvSet = 3;
        Build();
        AssertWorld(3);
    }

    [Fact]
    public void SwitchesLeaveOutTunnelAndBalloonPieces()
    {
        File.WriteAllText(Settings.FileName, "allow-environment-set-transition=false\nballoon-enabled=false\n");
        Build();
        // With both switches false, only the five world pieces are expected.
        Assert.Equal(WorldPieces.OrderBy(t => t), TrackBuilder.PieceTypes.Keys.OrderBy(t => t));
    }

    [Fact]
    public void EachSetLoadsItsOwnWorldPieces()
    {
        var prefixes = new[] { "oz_machu_", "oz_ww_", "oz_df_", "oz_ybr_", "oz_ec_" };
        var straights = new[] { "oz_machu_straight_a", "oz_ww_cliffs_straight_a", "oz_df_straight_a", "oz_ybr_straight_a", "oz_ec_straight_a" };
        for (int envset = 0; envset < prefixes.Length; envset++)
        {
            // No reset between passes: each build is expected to load the new set's world pieces.
            GameProfile.SharedInstance.Player.savedEnvSet = envset;
            Build();
            AssertWorld(envset);
            Assert.All(WorldPieces, type => Assert.StartsWith(prefixes[envset],
                TrackBuilder.PieceTypes[type].Variations.Keys.Single()));
            // Single throws unless a piece has exactly one variation.
            Assert.Equal(straights[envset], TrackBuilder.PieceTypes[kTPStraightFlat].Variations.Keys.Single());
            // Every piece that a defined piece links to is in the catalogue.
            Assert.All(TrackBuilder.PieceTypes.Values.SelectMany(def => def.PrePieces.Concat(def.PostPieces)),
                type => Assert.Contains(type, TrackBuilder.PieceTypes.Keys));
        }

        GameProfile.SharedInstance.Player.savedEnvSet = TrackBuilder.TunnelTransitionEnvironmentSetId;
        // With the flag cleared and the tunnel-transition set chosen, the catalogue is expected to
        // hold tunnel and balloon pieces only.
        TrackBuilder.PieceTypesPopulated = false;
        Build();
        Assert.True(TrackBuilder.PieceTypesPopulated);
        Assert.Equal(TunnelPieces.Concat(BalloonPieces).OrderBy(t => t), TrackBuilder.PieceTypes.Keys.OrderBy(t => t));
    }
}
