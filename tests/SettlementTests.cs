/*
 * Tests drive a craps table through the shared GameTest helpers and check the won and lost totals
 * shown after each roll settles. Most tests force the two faces with Roll, so each settlement
 * follows from a chosen total. The first two tests throw real dice and wait on the physics state
 * of their rigidbodies. Tests chain several rolls on one table, so each assertion depends on the
 * game phase and the chips left by the rolls before it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SettlementTests : GameTest
{
    /// <summary>
    /// Both totals are compared as exact strings, so expected amounts must be built the way the
    /// display formats them, including float ToString for fractional payouts.
    /// </summary>
    static void Settled(string won, string lost)
    {
        Assert.Equal(won, Text("TextWonThisRoll"));
        Assert.Equal(lost, Text("TextLoseThisRoll"));
    }

    [Fact]
    public void Dice_thrown_for_real_report_the_faces_they_rest_on_and_settle_by_them()
    {
        Table(freePlay: true);
        Bet("_FIELD_");
        Do("click ButtonLaunchDice");
        Collider collider = GameObject.FindGameObjectsWithTag("dice")[0].GetComponent<BoxCollider>();
        // The first die's body leaving kinematic marks the throw as started; the 5.1 s run after
        // it gives the dice time to settle before the collider check.
        Until(() => !collider.attachedRigidbody.isKinematic, 5);
        Run(5.1f);
        Assert.True(collider.enabled, "the roll ended before the dice came to rest");
        Settle();
        int sum = 0;
        foreach (BBNewDiceSP die in GameObject.FindGameObjectsWithTag("dice").Select(d => d.GetComponent<BBNewDiceSP>()))
        {
            // The public diceCount field and GetDiceCount must agree, so the face a die reports is
            // also the one used to settle.
            int reported = die.diceCount;
            Assert.InRange(reported, 1, 6);
            Assert.Equal(reported, die.GetDiceCount());
            sum += reported;
        }
        // Expected field result for a 100 chip: a sum of 2 wins 200, 12 wins 300, and 3, 4, 9, 10
        // or 11 win 100. Any other sum, for example 7, wins "0" and loses 100.
        string won = sum == 2 ? "200" : sum == 12 ? "300" : new[] { 3, 4, 9, 10, 11 }.Contains(sum) ? "100" : "0";
        Settled(won, won == "0" ? "100" : "0");
    }

    [Fact]
    public void A_die_resting_on_the_other_is_a_bad_roll_that_settles_nothing()
    {
        Table(freePlay: true);
        Bet("_FIELD_");
        Do("click ButtonLaunchDice");
        GameObject[] dice = GameObject.FindGameObjectsWithTag("dice");
        Until(() => !dice[0].GetComponent<Rigidbody>().isKinematic, 5);
        // After one more frame, both bodies are stopped, squared up and stacked at the same x and
        // z, the first at height 1.6 over the second at 0.5, so one die rests on the other.
        Engine.Frame();
        for (int i = 0; i < 2; i++)
        {
            Rigidbody body = dice[i].GetComponent<Rigidbody>();
            body.velocity = body.angularVelocity = Vector3.zero;
            dice[i].transform.rotation = Quaternion.identity;
            dice[i].transform.position = new Vector3(0, i == 0 ? 1.6f : 0.5f, -4);
        }
        Until(() => Text("TextRouletteMessage").StartsWith("Sorry"), 10);
        Assert.Equal("Sorry Bad Dice Roll, Please Repeat...", Text("TextRouletteMessage"));
        // The launch button and the field chip are both still present, so the bad roll settled
        // nothing. The dice must return to kinematic before a new launch starts them moving again.
        Assert.NotNull(Go("ButtonLaunchDice"));
        Assert.NotNull(Chip("_FIELD_"));
        Until(() => dice[0].GetComponent<Rigidbody>().isKinematic, 5);
        Do("click ButtonLaunchDice");
        Until(() => !dice[0].GetComponent<Rigidbody>().isKinematic, 5);
    }

    [Fact]
    public void Dice_play_their_sound_when_they_land()
    {
        Table();
        Bet("_PASS_");
        AudioSource sound = GameObject.FindGameObjectsWithTag("dice")[0].GetComponent<AudioSource>();
        Assert.False(sound.isPlaying);
        Do("click ButtonLaunchDice");
        Until(() => sound.isPlaying, 8);
    }

    [Fact]
    public void Come_out_seven_pays_the_pass_line_and_takes_the_dont_pass()
    {
        Table();
        Bet("_PASS_");
        Bet("_DONTPASS_");
        Roll(3, 4);
        Settled("100", "100");
        Assert.NotNull(Chip("_PASS_"));
        Assert.Null(Chip("_DONTPASS_"));
    }

    [Fact]
    public void Come_out_craps_and_twelve_and_a_point_number_settle_the_line_bets_by_the_rules()
    {
        Table(freePlay: true);
        Bet("_PASS_");
        Bet("_DONTPASS_");
        // Come-out 2 is craps: pass loses 100 and its chip goes, don't pass wins 100.
        Roll(1, 1);
        Settled("100", "100");
        Assert.Null(Chip("_PASS_"));

        Bet("_PASS_");
        // Come-out 12 takes the new pass bet but leaves the don't pass chip on the table unpaid.
        Roll(6, 6);
        Settled("0", "100");
        Assert.NotNull(Chip("_DONTPASS_"));

        Bet("_PASS_");
        // A 4 becomes the point, so nothing settles, the phase turns to ComePoint and the puck
        // moves to the 4 indicator.
        Roll(2, 2);
        Settled("0", "0");
        Assert.Equal("ComePoint", Text("TextCrapsGamePhase"));
        Assert.Equal(Go("CASINOPOS_INDICATOR_4").transform.position, Go("_indicator_ON_OFF").transform.position);
    }

    [Fact]
    public void Pass_wins_on_the_point_and_loses_on_seven_out()
    {
        Table(freePlay: true);
        Bet("_PASS_");
        Roll(2, 2);
        // With the point on 4, an 11 settles nothing for the pass line. Rolling the 4 again then
        // pays 100 and returns the puck and phase to the come-out state.
        Roll(5, 6);
        Settled("0", "0");
        Roll(1, 3);
        Settled("100", "0");
        Assert.Equal("ComeOutRoll", Text("TextCrapsGamePhase"));
        Assert.Equal(Go("CASINOPOS_MATCH_INDICATOR").transform.position, Go("_indicator_ON_OFF").transform.position);

        Roll(3, 3);
        // A new point of 6 followed by a 7 is a seven-out, so the pass chip loses 100 and is
        // removed.
        Roll(3, 4);
        Settled("0", "100");
        Assert.Null(Chip("_PASS_"));
        Assert.Equal("ComeOutRoll", Text("TextCrapsGamePhase"));
    }

    [Fact]
    public void Come_and_dont_come_bets_move_to_their_number_boxes_and_settle_there_with_their_odds()
    {
        Table(freePlay: true);
        Bet("_PASS_");
        Roll(2, 2);
        Bet("_COME_");
        Bet("_DONTCOME_");
        // The 6 moves both come chips into the 6 number boxes, and only the odds spot for 6
        // becomes clickable.
        Roll(3, 3);
        Assert.NotNull(Go("#6#INBOX_#COME##1"));
        Assert.NotNull(Go("#6#INBOX_#DONTCOME##1"));
        Assert.True(Go("PLUS_COMEODDS_6").GetComponent<BoxCollider>().enabled);
        Assert.False(Go("PLUS_COMEODDS_5").GetComponent<BoxCollider>().enabled);

        // Rolling the 6 again pays the come bet 100 and takes the don't come bet, whose box chip
        // is removed.
        Roll(4, 2);
        Settled("100", "100");
        Assert.Null(Go("#6#INBOX_#DONTCOME##1"));

        Bet("_DONTCOME_");
        Roll(2, 3);
        Assert.NotNull(Go("#5#INBOX_#DONTCOME##1"));
        Bet("PLUS_DONTCOMEODDS_5");
        Roll(3, 4);
        // On the 7, the don't come on 5 wins 100 plus lay odds of 100 × 2/3, which comes to about
        // 166.67. The 200 lost is the come bet still on 6 plus the pass line on the 4 point.
        Settled((100f + 100f / 3f * 2f).ToString(), "200");
        Assert.DoesNotContain(Chips(), c => c.name.Contains("INBOX"));
    }

    [Fact]
    public void Field_pays_double_on_two_triple_on_twelve_even_on_its_numbers_and_loses_otherwise()
    {
        Table(freePlay: true);
        Bet("_FIELD_");
        // The field chip stays on the table through its wins, so one bet settles all four rolls
        // until the losing 7 removes it.
        Roll(1, 1);
        Settled("200", "0");
        Roll(6, 6);
        Settled("300", "0");
        Roll(1, 2);
        Settled("100", "0");
        Roll(3, 4);
        Settled("0", "100");
        Assert.Null(Chip("_FIELD_"));
    }

    [Fact]
    public void Place_bets_pay_their_odds_on_their_number_and_lose_on_seven()
    {
        Table(freePlay: true);
        Bet("PLACE_BET_6", 200);
        Bet("PLACE_BET_10", 200);
        Roll(3, 3);
        // 200 on the 6 pays 7 to 6, 200 / 6 × 7 ≈ 233.33. The 10 then pays 9 to 5, 360. A 3
        // touches neither bet, and the 7 takes both, 400.
        Settled((200f / 6f * 7f).ToString(), "0");
        Roll(5, 5);
        Settled("360", "0");
        Roll(1, 2);
        Settled("0", "0");
        Roll(3, 4);
        Settled("0", "400");
    }

    [Fact]
    public void Hard_ways_pay_on_their_pair_and_lose_made_easy_or_on_seven_and_one_roll_pairs_lose_on_any_other_total()
    {
        Table(freePlay: true);
        Bet("HARD_BET_2_2");
        Bet("HARD_BET_1_2");
        Roll(2, 1);
        // The 2-1 roll pays the HARD_BET_1_2 pair, and the hard 4 bet is untouched by a total of
        // 3.
        Settled("1600", "0");
        Bet("HARD_BET_6_5");
        Bet("HARD_BET_1_1");
        Bet("HARD_BET_6_6");
        Roll(2, 2);
        // On 2-2 the hard 4 pays 800, and the 400 lost comes from the pair bets the roll did not
        // match.
        Settled("800", "400");
        // 1-3 makes the 4 the easy way, so the hard 4 chip loses its 100.
        Roll(1, 3);
        Settled("0", "100");
        Bet("HARD_BET_1_2");
        Roll(3, 4);
        Settled("0", "100");
    }

    [Fact]
    public void Any_craps_and_seven_are_one_roll_bets_and_big_six_eight_stands_until_it_wins_or_loses()
    {
        Table(freePlay: true);
        Bet("ANYCRAPS_BET");
        Bet("SEVEN_BET");
        Bet("BIG_8_6_BET");
        Roll(1, 2);
        // A 3 pays any craps 800 and takes the seven bet. Big 6/8 stands. The 8 then pays the big
        // bet 100 and takes any craps. On the later 7, seven pays 500 and the big bet loses 100.
        Settled("800", "100");
        Roll(4, 4);
        Settled("100", "100");
        Bet("SEVEN_BET");
        Roll(3, 4);
        Settled("500", "100");
    }

    [Fact]
    public void Odds_bets_pay_true_odds_on_the_point_and_come_number()
    {
        Table(freePlay: true);
        Bet("_PASS_");
        Bet("_DONTPASS_");
        Roll(2, 2);
        Bet("PLUS_P_ASS_");
        Bet("PLUS_DONT_PASS");
        Bet("_COME_");
        Roll(3, 3);
        Bet("PLUS_COMEODDS_6");
        Roll(1, 5);
        // The second 6 pays the come bet 100 plus 6 to 5 odds of 120, for 220.
        Settled("220", "0");
        Roll(1, 3);
        // Making the 4 point pays pass 100 plus 2 to 1 odds of 200. The don't pass and its lay
        // odds lose 100 each, for 200.
        Settled("300", "200");
        Assert.Null(Chip("PLUS_P_ASS_"));
    }
}
