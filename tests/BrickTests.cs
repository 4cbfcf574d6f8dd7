/*
 * Checks brick hits and ball deflection on bricks and balls built directly, with no textures and
 * no running game. Brick.totalcells and Brick.totalCement are static counters that every brick
 * shares, so each test that reads them sets them first. CheckCollision changes the brick and the
 * ball and returns a value that drops to 0 once a brick's hits run out. Deflection turns the
 * ball's motion off a brick, given four neighbour flags.
 */
using Microsoft.Xna.Framework;
using Xunit;
using fenlafen;

public class BrickTests
{
    //! a 40 by 20 brick with its top left at (100, 100)
    static Brick BrickOfType(int type)
    {
        return new Brick(null, Rectangle.Empty, new Rectangle(100, 100, 40, 20), 8f, type, null, true);
    }

    static Ball BallAt(float x, float y)
    {
        // Every ball starts with motion (0.6, -0.8), a unit vector, so each deflection shows up as
        // an exact sign flip of one part.
        return new Ball(null, new Vector2(x, y), new Vector2(0.6f, -0.8f));
    }

    [Fact]
    public void ABallBreaksOneBrickAFrameAndMissesWhatItDoesNotTouch()
    {
        Brick.totalcells = 10;
        Brick.totalCement = 0;
        Brick first = BrickOfType(0);
        Brick second = BrickOfType(0);
        // (112, 116) lies inside the brick's area of 100..140 by 100..120.
        Ball ball = BallAt(112, 116);
        Assert.Equal(0, first.CheckCollision(ball, 0, 0, 0, 0));
        // The first brick took the hit and returned 0, so the same ball leaves the second brick at
        // 1: one ball breaks one brick.
        Assert.Equal(1, second.CheckCollision(ball, 0, 0, 0, 0));
        // One hit counts the total down from 10 to 9, and a type 0 brick ends up uncoloured.
        Assert.Equal(9, Brick.totalcells);
        Assert.False(first.colored);

        Ball away = BallAt(300, 300);
        // (300, 300) is far outside the brick, so the result stays 1 and collided stays false.
        Assert.Equal(1, second.CheckCollision(away, 0, 0, 0, 0));
        Assert.False(away.collided);
    }

    [Fact]
    public void CementTakesItsHitsAndTheBoardEndsWhenOnlyCementIsLeft()
    {
        Brick.totalcells = 3;
        Brick.totalCement = 2;
        Brick cement = BrickOfType(5);
        // Two hits: the first returns 1 and leaves both counters alone, and only the breaking hit
        // counts cement 2 to 1 and cells 3 to 2.
        cement.alive = 2;
        Assert.Equal(1, cement.CheckCollision(BallAt(112, 116), 0, 0, 0, 0));
        Assert.Equal(2, Brick.totalCement);
        Assert.Equal(0, cement.CheckCollision(BallAt(112, 116), 0, 0, 0, 0));
        Assert.Equal(1, Brick.totalCement);
        Assert.Equal(2, Brick.totalcells);

        Brick plain = BrickOfType(0);
        Ball last = BallAt(112, 116);
        plain.CheckCollision(last, 0, 0, 0, 0);
        Assert.Equal(1, Brick.totalcells);
        // With one cell left and one cement left, only cement remains, and at that point the brick
        // built at 8 and the ball both have speed 10.
        Assert.True(Brick.totalcells <= Brick.totalCement);
        Assert.Equal(10, plain.speed);
        Assert.Equal(10, last.speed);
    }

    [Fact]
    public void APowerUpFlagIsSetOnlyByTheFirstHit()
    {
        Brick.totalcells = 10;
        Brick.totalCement = 0;
        Brick multi = BrickOfType(1);
        Brick slow = BrickOfType(2);
        Brick fire = BrickOfType(3);
        Brick grow = BrickOfType(4);
        foreach (Brick brick in new[] { multi, slow, fire, grow })
        {
            // alive 2 lets each brick survive its first hit, after which its type reads 0.
            brick.alive = 2;
            brick.CheckCollision(BallAt(112, 116), 0, 0, 0, 0);
            Assert.Equal(0, brick.type);
        }
        Assert.True(multi.multi && slow.slow && fire.fire && grow.grow);

        // The fire brick is now type 0, so a second hit leaves the cleared flag down.
        fire.fire = false;
        fire.CheckCollision(BallAt(112, 116), 0, 0, 0, 0);
        Assert.False(fire.fire);
    }

    [Fact]
    public void ABallTurnsBackThroughTheSideItEnteredUnlessANeighbourCoversIt()
    {
        Brick brick = BrickOfType(0);
        Ball fromBelow = BallAt(112, 116);
        // Entering through the bottom flips Y, giving (0.6, 0.8).
        fromBelow.Deflection(brick, 0, 0, 0, 0);
        Assert.Equal(new Vector2(0.6f, 0.8f), fromBelow.motion);

        // (88, 102) is 12 left of the left edge and near the top, so X flips instead.
        Ball fromLeft = BallAt(88, 102);
        fromLeft.Deflection(brick, 0, 0, 0, 0);
        Assert.Equal(new Vector2(-0.6f, -0.8f), fromLeft.motion);

        Ball coveredBelow = BallAt(100, 116);
        // With the second flag set the bottom counts as covered, so X flips rather than Y.
        coveredBelow.Deflection(brick, 0, 1, 0, 0);
        Assert.Equal(new Vector2(-0.6f, -0.8f), coveredBelow.motion);
    }

    [Fact]
    public void AFireballGoesThroughAtTheBricksSpeed()
    {
        Brick brick = BrickOfType(0);
        brick.speed = 10;
        Ball ball = BallAt(112, 116);
        // With fire set the motion is kept, and the ball takes the brick's speed of 10.
        ball.fire = 5;
        ball.Deflection(brick, 0, 0, 0, 0);
        Assert.Equal(new Vector2(0.6f, -0.8f), ball.motion);
        Assert.Equal(10, ball.speed);
    }
}
