/*
 * Calls a dropped item's Update by hand and watches move, a phase number. A falling item goes from
 * waiting to falling and bouncing, then settles at move 0 with no velocity. An item dropped to
 * vanish goes from 2 to 3 to -1 and shrinks.
 */
using Microsoft.Xna.Framework;
using Xunit;
using fenlafen;

public class DupeItemTests
{
    [Fact]
    public void ADroppedItemWaitsFallsBouncesAndSettlesOnTheGround()
    {
        dupeItem item = new dupeItem(0, 2, 7, 0.5f, 1f, 1f, new Vector3(0, 40, 0), new Vector3(1, 0, 0), 1, Vector3.Zero, false, false);
        // After one update the item still holds y = 40, and only later updates move it down.
        item.Update(10);
        Assert.Equal(40, item.mypos.Y);
        item.Update(10);
        item.Update(10);
        Assert.True(item.mypos.Y < 40);

        bool bounced = false;
        // The 600-update cap makes an item that never settles fail instead of looping forever.
        for (int i = 0; i < 600 && item.move != 0; i++)
        {
            item.Update(10);
            bounced |= item.velocity.Y > 0;
        }
        Assert.True(bounced);
        Assert.Equal(0, item.move);
        Assert.Equal(Vector3.Zero, item.velocity);
        Assert.Equal(12, item.mypos.Y, 3);
    }

    [Fact]
    public void AnItemDroppedToVanishShrinksAwayOnceSettled()
    {
        dupeItem item = new dupeItem(0, 0, 3, 0.5f, 1f, 0.5f, new Vector3(0, 5, 0), Vector3.Zero, 2, Vector3.Zero, false, false);
        for (int i = 0; i < 600 && item.move == 2; i++)
            item.Update(0);
        Assert.Equal(3, item.move);
        for (int i = 0; i < 600 && item.move == 3; i++)
            item.Update(0);
        Assert.Equal(-1, item.move);
        // A Right vector of length 0.005 shows the transform was scaled down.
        Assert.Equal(0.005f, item.transform.Right.Length(), 4);
    }
}
