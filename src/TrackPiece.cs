public class TrackPiece
{
    // TrackBuilder indexes a list by (int) of each value, so they run 0..Length-1.
    public enum PieceType
    {
        kTPStraightFlat,
        kTPStraightFlatIntro,
        kTPBeforeTunnelTransitionEntrance,
        kTPTransitionTunnelEntrance,
        kTPTransitionTunnelMiddle,
        kTPTransitionTunnelMiddle2,
        kTPTransitionTunnelExit,
        kTPAfterTunnelTransitionExit,
        kTPBalloonEntrance,
        kTPBalloonExit,
        kTPBalloonStraight,
        kTPBalloonStraightShort,
        kTPBalloonFall,
    }
}
