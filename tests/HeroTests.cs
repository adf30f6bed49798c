using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

// Jobs H1 to H8: the hero and the player controller.
public class HeroTests
{
    static Hero OnGround()
    {
        Engine.Reset("Level1");
        Ground(0, 0, 60);
        Hero h = MakeHero();
        Engine.Run(0.6f);
        return h;
    }

    [Fact]
    public void H1_RunsBothWaysAndFacesTheWay()
    {
        Hero h = OnGround();
        float x = h.position.x;
        Input.SetAxisRaw("Horizontal", 1);
        Engine.Run(1);
        Assert.InRange(h.position.x - x, 1.9f, 2.1f);
        Assert.Equal(1, h.skin.transform.localScale.x);
        Assert.True(h.anim.GetBool("isRun"));
        Input.SetAxisRaw("Horizontal", -1);
        Engine.Run(0.5f);
        Assert.Equal(-1, h.skin.transform.localScale.x);
        Assert.Equal(-2, h.rb.velocity.x, 3);
        Input.SetAxisRaw("Horizontal", 0);
        Engine.Run(0.5f);
        Assert.False(h.anim.GetBool("isRun"));
        Assert.True(h.ctl.stopTime > 0.3f);
        Assert.Empty(Engine.log);
    }
}
