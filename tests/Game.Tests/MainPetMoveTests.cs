/*
 * Drives a MainPetMove on a bare model with three pets through one step each way, checking that
 * the index wraps at both ends and that the model's scale and animator state follow it.
 */
using UnityEngine;
using Xunit;

public class MainPetMoveTests : HostTest
{
    [Fact]
    public void TheCarouselWrapsAroundAndShowsTheFrontPetLarge()
    {
        GameObject model = new GameObject("pet");
        Animator animator = model.AddComponent<Animator>();
        MainPetMove move = model.AddComponent<MainPetMove>();
        move.teamallcount = 3;
        move.currnetindex = 2;

        // From index 2 of 3, one step forward wraps to 0, and the step back from 0 wraps to 2.
        move.Move(1);
        Host.Run(0.4f);
        Assert.Equal(0, move.currnetindex);
        Assert.Equal(5200f, model.transform.localScale.x, 1);
        Assert.Equal(0, animator.GetInteger("state"));

        move.Move(-1);
        Host.Run(0.4f);
        Assert.Equal(2, move.currnetindex);
        Assert.Equal(2800f, model.transform.localScale.x, 1);
        Assert.Equal(-1, animator.GetInteger("state"));
        Assert.Empty(Host.Errors);
    }
}
