/*
 * The tests open a table with Table, by difficulty or in free play, then check starting cash, chip
 * bookkeeping, bet locks, payouts, exits, the camera, the character animator, panel dragging and
 * hiding the UI. Cash texts carry thousands separators and a trailing " $". Each Table call starts
 * a new table, so one test can loop over difficulties.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TableTests : GameTest
{
    [Fact]
    public void Table_starts_with_the_cash_of_the_mode_and_difficulty()
    {
        // Starting cash depends on difficulty: EASY 1,000, NORMAL 600, HARD 400, INSANE 200. Every
        // table starts in the come-out phase.
        foreach (var (difficulty, cash) in new[] { ("EASY", "1,000 $"), ("NORMAL", "600 $"), ("HARD", "400 $"), ("INSANE", "200 $") })
        {
            Table(difficulty);
            Assert.Equal(cash, Text("TextMyCashOnTable"));
            Assert.Equal("ComeOutRoll", Text("TextCrapsGamePhase"));
        }
        // In free play the stored absoluteMaxMoneyWon becomes the match money, and the level type
        // is normal.
        PlayerPrefs.SetFloat("absoluteMaxMoneyWon", 300000);
        NewBBCrapsControllerMultiplayer craps = Table(freePlay: true);
        Assert.Equal(BBStaticVariable.LevelType.normal, BBStaticVariable.currentlevelType);
        Assert.Equal(300000, craps.realMoneyAvailabilityForMatch);
        Assert.Equal("300,000 $", Text("TextMyCash"));
    }

    [Fact]
    public void Chips_take_the_selected_value_are_counted_once_and_a_removable_chip_is_refunded()
    {
        Table();
        // The launch button appears only once a chip is on the table.
        Assert.Null(Go("ButtonLaunchDice"));
        Bet("_FIELD_", 200);
        GameObject chip = Chip("_FIELD_#1");
        Assert.Equal(200, chip.GetComponent<BBChipDataMultiplayer>().betValue);
        Assert.Equal("200", chip.transform.Find("valueCanvas/Canvas/ResultValue").GetComponent<Text>().text);
        Assert.NotNull(Go("ButtonLaunchDice"));
        Bet("SEVEN_BET");
        Assert.Equal("700 $", Text("TextMyCashOnTableView"));
        // From 1,000, a 200 field chip and a 100 seven chip leave 700, with 300 bet and on the
        // table.
        Assert.Equal("300 $", Text("TextCurrentMoneyBeted"));
        Assert.Equal("300 $", Text("TextMoneyOnTableView"));

        // Tapping the removable field chip destroys it and refunds its 200, leaving 900, with only
        // the seven chip bet.
        Do("tap _FIELD_#1");
        Assert.Equal("SEVEN_BET#1", Chips().Single().name);
        Assert.Equal("900 $", Text("TextMyCashOnTableView"));
        Assert.Equal("100 $", Text("TextCurrentMoneyBeted"));
        Assert.Equal("100 $", Text("TextMoneyOnTableView"));
    }

    [Fact]
    public void Pass_and_dont_pass_chips_are_locked_and_chips_on_the_table_stop_at_the_match_money()
    {
        Table("HARD");
        Bet("_PASS_");
        Bet("_DONTPASS_");
        Do("tap _PASS_#1");
        Do("tap _DONTPASS_#1");
        // Line chips can't be removed once placed, so both taps keep the two chips and show the
        // refusal message.
        Assert.Equal("Ops... Cant Remove This Bet!", Text("TextRouletteMessage"));
        Assert.Equal(2, Chips().Length);

        Bet("_FIELD_");
        // From HARD's 400, the third chip is refused while 200 $ still shows, and no chip is
        // added.
        Assert.Equal("Hops... No Money to Bet!", Text("TextRouletteMessage"));
        Assert.Equal(2, Chips().Length);
        Assert.Equal("200 $", Text("TextMyCashOnTableView"));
    }

    [Fact]
    public void A_win_is_paid_to_the_player_and_a_lost_match_opens_the_result_window()
    {
        NewBBCrapsControllerMultiplayer craps = Table("NORMAL");
        Bet("_PASS_", 200);
        Roll(5, 6);
        // A come-out 11 on a 200 pass bet pays 200, and no payment chip is left behind afterwards.
        Assert.Equal("200", Text("TextWonThisRoll"));
        Assert.Equal("600 $", Text("TextMyCashOnTableView"));
        Assert.Empty(Chips("payChip"));
        Assert.Null(Go("WindowMatchResult"));

        Bet("_FIELD_");
        Bet("SEVEN_BET");
        Roll(3, 4);
        Assert.Equal("100", Text("TextLoseThisRoll"));
        Assert.Equal("700", Text("TextWonThisRoll"));
        Assert.Equal("1,000 $", Text("TextMyCashOnTableView"));

        Table("INSANE");
        Bet("_FIELD_", 200);
        Roll(3, 4);
        // Losing INSANE's 200 on one field bet ends the match: lost chips are cleared and the
        // result window opens, and its exit goes to the main menu.
        Assert.Empty(Chips("lostChip"));
        Assert.NotNull(Go("WindowMatchResult"));
        Do("click Button_EXITOnGameOver");
        Assert.Equal(Host.Scenes.MainMenu, Scene);
    }

    [Fact]
    public void Exit_button_returns_to_the_main_menu()
    {
        Table();
        Do("click Button_EXIT");
        Assert.Equal(Host.Scenes.MainMenu, Scene);
    }

    [Fact]
    public void Camera_zooms_in_and_back_and_pans_only_inside_its_bounds()
    {
        Table();
        Camera camera = Camera.main;
        Vector3 start = camera.transform.position;
        Do("click ButtonZoom");
        // Zoom narrows the field of view from 30 to 15, and panning is only checked while zoomed.
        Assert.Equal(15, camera.fieldOfView);
        Do("mouse down 100 360");
        Do("mouse move 356 360");
        Run(1);
        Assert.InRange(camera.transform.position.x, 5f, 5.5f);
        Do("mouse move 0 360");
        Run(5);
        // A long drag to the left stops near x = -20, so panning is clamped. Zooming back restores
        // the start position exactly.
        Assert.InRange(camera.transform.position.x, -20.5f, -20f);
        Do("mouse up 0 360");
        Do("click ButtonZoom");
        Assert.Equal(30, camera.fieldOfView);
        Assert.Equal(start, camera.transform.position);
    }

    [Fact]
    public void Character_animator_follows_the_input_and_the_wave_and_dance_buttons()
    {
        Table();
        Animator animator = Object.FindObjectOfType<BBSinglePlayerCharacterController>().GetComponent<Animator>();
        Assert.Equal(1, animator.GetLayerWeight(1));
        animator.currentState = "Base Layer.Run";
        // Fire1 sets Jump only from the Run state, and Fire2 from Idle clears Jump and sets Hi.
        Do("button Fire1 down");
        Assert.True(animator.GetBool("Jump"));
        animator.currentState = "Base Layer.Idle";
        Do("button Fire2 down");
        Assert.False(animator.GetBool("Jump"));
        Assert.True(animator.GetBool("Hi"));
        Do("axis Horizontal 0.5");
        Do("axis Vertical -1");
        // Horizontal 0.5 and vertical -1 give a Speed of 0.25, compared to three decimals.
        Assert.Equal(0.25f, animator.GetFloat("Speed"), 3);

        Do("click ButtonDance");
        // Dance and Hello are exclusive: each button clears the other's flag.
        Assert.True(animator.GetBool("dance") && !animator.GetBool("Hi"));
        Do("click ButtonHello");
        Assert.True(animator.GetBool("Hi") && !animator.GetBool("dance"));
    }

    [Fact]
    public void Panel_drags_by_the_pointer_delta_and_show_reads_the_table()
    {
        NewBBCrapsControllerMultiplayer craps = Table();
        Bet("_PASS_");
        RollDice();
        Do("drag 30 -20");
        // The panel moves by the drag delta from the origin, so its position equals the delta.
        Assert.Equal(new Vector3(30, -20, 0), craps.rectToDrag.position);
        string screen = Do("show");
        Assert.Contains("[panel] CrapsCanvas (30.0, -20.0, 0.0)", screen);
        Assert.Contains("[chips] _PASS_#1=100", screen);
        Assert.Contains("[puck] CASINOPOS_INDICATOR_4", screen);
        Assert.Contains("[dice] Dice1=2 Dice2=2", screen);
        // The show dump lists panel, chips, puck and dice lines but never the chip value labels.
        Assert.DoesNotContain("ResultValue", screen);
    }

    [Fact]
    public void UI_container_hides_and_shows_its_panel_and_the_throw_hides_it()
    {
        Table();
        Do("click ButtonHideShow");
        Assert.Null(Go("CrapsUIPanel"));
        Assert.Equal("FullScreen", Go("ButtonHideShow").GetComponent<Image>().sprite.name);
        Do("click ButtonHideShow");
        Assert.Equal("Windowed", Go("ButtonHideShow").GetComponent<Image>().sprite.name);

        Bet("_PASS_");
        Do("click ButtonLaunchDice");
        Run(2);
        // Two seconds after a throw the panel is hidden even though it was shown before the throw.
        Assert.Null(Go("CrapsUIPanel"));
    }
}
