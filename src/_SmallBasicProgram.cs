//_SmallBasicProgram
internal sealed class _SmallBasicProgram {
    /// <summary>
    /// Holds the names that Controls.AddButton returns for the three menu buttons. onbuttonclick
    /// compares LastClickedButton against each of them to pick an action.
    /// </summary>
    private static Microsoft.SmallBasic.Library.Primitive startbutton;
    private static Microsoft.SmallBasic.Library.Primitive howtobutton;
    private static Microsoft.SmallBasic.Library.Primitive exitbutton;
    /// <summary>
    /// Both click handlers share this field. Each handler overwrites it with LastClickedButton
    /// before testing it, so no value carries over from one click to the next.
    /// </summary>
    private static Microsoft.SmallBasic.Library.Primitive clicked;
    /// <summary>
    /// Set to "menu" in _Main, to "playing" in startgame and to "gameOver" in gameover. onkeydown
    /// acts only while it equals "playing", and that check is what stops further moves once a
    /// winner is declared.
    /// </summary>
    private static Microsoft.SmallBasic.Library.Primitive gamestate;
    /// <summary>
    /// Is 1 while the arrow keys move Superman and 2 while A, D, W and S move Batman. It flips only
    /// after a move that passes both the bounds check and the spacing check in onkeydown.
    /// </summary>
    private static Microsoft.SmallBasic.Library.Primitive currentplayer;
    /// <summary>
    /// checktreasure adds one to the matching counter when that player reaches the treasure.
    /// </summary>
    private static Microsoft.SmallBasic.Library.Primitive scoresuperman;
    private static Microsoft.SmallBasic.Library.Primitive scorebatman;
    /// <summary>
    /// Holds the strings "True" or "False" rather than a boolean. checktreasure awards a win only
    /// while it is "False" and sets it to "True" before calling gameover, so a round produces at
    /// most one winner.
    /// </summary>
    private static Microsoft.SmallBasic.Library.Primitive treasurecollected;
    /// <summary>
    /// Full file paths to the PNG images, built in _Main and passed to Shapes.AddImage in
    /// startgame.
    /// </summary>
    private static Microsoft.SmallBasic.Library.Primitive supermanimg;
    private static Microsoft.SmallBasic.Library.Primitive batmanimg;
    private static Microsoft.SmallBasic.Library.Primitive treasureimg;
    /// <summary>
    /// Shape names returned by Shapes.AddImage. Moves and removals go through these names, so they
    /// must be set before onkeydown or gameover uses them.
    /// </summary>
    private static Microsoft.SmallBasic.Library.Primitive superman;
    private static Microsoft.SmallBasic.Library.Primitive batman;
    private static Microsoft.SmallBasic.Library.Primitive treasure;
    /// <summary>
    /// Text shape names created in startgame. gameover removes them together with the image shapes.
    /// </summary>
    private static Microsoft.SmallBasic.Library.Primitive turnindicator;
    private static Microsoft.SmallBasic.Library.Primitive supermanscoretext;
    private static Microsoft.SmallBasic.Library.Primitive batmanscoretext;
    /// <summary>
    /// Top-left corner positions, in window pixels, of the two players and the treasure. The same
    /// values feed Shapes.Move and every distance check. They stay in step with the shapes only
    /// because each change is followed by a Move with the new values.
    /// </summary>
    private static Microsoft.SmallBasic.Library.Primitive superx;
    private static Microsoft.SmallBasic.Library.Primitive supery;
    private static Microsoft.SmallBasic.Library.Primitive batx;
    private static Microsoft.SmallBasic.Library.Primitive baty;
    private static Microsoft.SmallBasic.Library.Primitive treasurex;
    private static Microsoft.SmallBasic.Library.Primitive treasurey;
    /// <summary>
    /// Scratch values for the placement loop in startgame. They are recomputed on every try and are
    /// not read anywhere else.
    /// </summary>
    private static Microsoft.SmallBasic.Library.Primitive validplacement;
    private static Microsoft.SmallBasic.Library.Primitive playerdistance;
    private static Microsoft.SmallBasic.Library.Primitive treasuredist1;
    private static Microsoft.SmallBasic.Library.Primitive treasuredist2;
    /// <summary>
    /// Scratch values for onkeydown. A proposed position is built in newx and newy and copied into
    /// the player's coordinates only if the move is accepted.
    /// </summary>
    private static Microsoft.SmallBasic.Library.Primitive key;
    private static Microsoft.SmallBasic.Library.Primitive newx;
    private static Microsoft.SmallBasic.Library.Primitive newy;
    private static Microsoft.SmallBasic.Library.Primitive distance;
    /// <summary>
    /// Scratch values for checktreasure. They hold each player's straight-line distance to the
    /// treasure after the latest move.
    /// </summary>
    private static Microsoft.SmallBasic.Library.Primitive superdist;
    private static Microsoft.SmallBasic.Library.Primitive batdist;
    /// <summary>
    /// checktreasure sets this just before calling gameover, which draws it as the result line.
    /// </summary>
    private static Microsoft.SmallBasic.Library.Primitive winnermessage;
    private static Microsoft.SmallBasic.Library.Primitive gameoverbutton;
    /// <summary>
    /// The entry point of the program.
    /// </summary>
    internal static void _Main() {
        Microsoft.SmallBasic.Library.Internal.SmallBasicApplication.BeginProgram();
        // The window is 900 by 600. The spawn ranges and move bounds used later both lie inside
        // it.
        Microsoft.SmallBasic.Library.GraphicsWindow.Width = ((Microsoft.SmallBasic.Library.Primitive)(900));
        Microsoft.SmallBasic.Library.GraphicsWindow.Height = ((Microsoft.SmallBasic.Library.Primitive)(600));
        Microsoft.SmallBasic.Library.GraphicsWindow.BackgroundColor = ((Microsoft.SmallBasic.Library.Primitive)("White"));
        Microsoft.SmallBasic.Library.GraphicsWindow.Title = ((Microsoft.SmallBasic.Library.Primitive)("Супермен vs Бэтмен Эрдэнэсийн Уралдаан"));
        Microsoft.SmallBasic.Library.GraphicsWindow.FontName = ((Microsoft.SmallBasic.Library.Primitive)("Arial"));
        Microsoft.SmallBasic.Library.GraphicsWindow.BrushColor = ((Microsoft.SmallBasic.Library.Primitive)("Navy"));
        Microsoft.SmallBasic.Library.GraphicsWindow.DrawText(((Microsoft.SmallBasic.Library.Primitive)(375)), ((Microsoft.SmallBasic.Library.Primitive)(60)), ((Microsoft.SmallBasic.Library.Primitive)("Superman VS Batman")));
        Microsoft.SmallBasic.Library.GraphicsWindow.DrawText(((Microsoft.SmallBasic.Library.Primitive)(375)), ((Microsoft.SmallBasic.Library.Primitive)(110)), ((Microsoft.SmallBasic.Library.Primitive)("Эрдэнэсийн Уралдаан")));
        // The buttons are stacked at x 330 and y 180, 240 and 300. Each is resized to 240 by 40,
        // so the 60-pixel spacing leaves a 20-pixel gap between them.
        startbutton = Microsoft.SmallBasic.Library.Controls.AddButton(((Microsoft.SmallBasic.Library.Primitive)("ТОГЛООМ ЭХЛҮҮЛЭХ")), ((Microsoft.SmallBasic.Library.Primitive)(330)), ((Microsoft.SmallBasic.Library.Primitive)(180)));
        Microsoft.SmallBasic.Library.Controls.SetSize(startbutton, ((Microsoft.SmallBasic.Library.Primitive)(240)), ((Microsoft.SmallBasic.Library.Primitive)(40)));
        howtobutton = Microsoft.SmallBasic.Library.Controls.AddButton(((Microsoft.SmallBasic.Library.Primitive)("ТОГЛООМЫН ЗААВАР")), ((Microsoft.SmallBasic.Library.Primitive)(330)), ((Microsoft.SmallBasic.Library.Primitive)(240)));
        Microsoft.SmallBasic.Library.Controls.SetSize(howtobutton, ((Microsoft.SmallBasic.Library.Primitive)(240)), ((Microsoft.SmallBasic.Library.Primitive)(40)));
        exitbutton = Microsoft.SmallBasic.Library.Controls.AddButton(((Microsoft.SmallBasic.Library.Primitive)("ГАРАХ")), ((Microsoft.SmallBasic.Library.Primitive)(330)), ((Microsoft.SmallBasic.Library.Primitive)(300)));
        Microsoft.SmallBasic.Library.Controls.SetSize(exitbutton, ((Microsoft.SmallBasic.Library.Primitive)(240)), ((Microsoft.SmallBasic.Library.Primitive)(40)));
        // From here on, menu actions run only through onbuttonclick. _Main itself sets no handler
        // for keys.
        Microsoft.SmallBasic.Library.Controls.ButtonClicked += new Microsoft.SmallBasic.Library.SmallBasicCallback(onbuttonclick);
        // Sets the starting state. startgame resets gamestate, treasurecollected and currentplayer
        // again, but it does not reset the two score counters.
        gamestate = ((Microsoft.SmallBasic.Library.Primitive)("menu"));
        currentplayer = ((Microsoft.SmallBasic.Library.Primitive)(1));
        scoresuperman = ((Microsoft.SmallBasic.Library.Primitive)(0));
        scorebatman = ((Microsoft.SmallBasic.Library.Primitive)(0));
        treasurecollected = ((Microsoft.SmallBasic.Library.Primitive)("False"));
        // The paths are joined to Program.Directory, so superman.png, batman.png and treasure.png
        // are looked up in the program's own folder.
        supermanimg = (Microsoft.SmallBasic.Library.Program.Directory + ((Microsoft.SmallBasic.Library.Primitive)("\\superman.png")));
        batmanimg = (Microsoft.SmallBasic.Library.Program.Directory + ((Microsoft.SmallBasic.Library.Primitive)("\\batman.png")));
        treasureimg = (Microsoft.SmallBasic.Library.Program.Directory + ((Microsoft.SmallBasic.Library.Primitive)("\\treasure.png")));
        // These are zero placeholders. startgame overwrites every one of them before any key
        // handler is attached.
        superman = ((Microsoft.SmallBasic.Library.Primitive)(0));
        batman = ((Microsoft.SmallBasic.Library.Primitive)(0));
        treasure = ((Microsoft.SmallBasic.Library.Primitive)(0));
        turnindicator = ((Microsoft.SmallBasic.Library.Primitive)(0));
        supermanscoretext = ((Microsoft.SmallBasic.Library.Primitive)(0));
        batmanscoretext = ((Microsoft.SmallBasic.Library.Primitive)(0));
        superx = ((Microsoft.SmallBasic.Library.Primitive)(0));
        supery = ((Microsoft.SmallBasic.Library.Primitive)(0));
        batx = ((Microsoft.SmallBasic.Library.Primitive)(0));
        baty = ((Microsoft.SmallBasic.Library.Primitive)(0));
        treasurex = ((Microsoft.SmallBasic.Library.Primitive)(0));
        treasurey = ((Microsoft.SmallBasic.Library.Primitive)(0));

        Microsoft.SmallBasic.Library.TextWindow.PauseIfVisible();
    Microsoft.SmallBasic.Library.Internal.SmallBasicApplication.EndProgram();
}

/// <summary>
/// Function which handles the ButtonClicked event of the menu.
/// </summary>
internal static void onbuttonclick() {
            clicked = Microsoft.SmallBasic.Library.Controls.LastClickedButton;
            if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((clicked == startbutton)))
            {
                // Clear erases the title text drawn in _Main. Buttons are controls rather than
                // drawings, so each of them has to be hidden separately.
                Microsoft.SmallBasic.Library.GraphicsWindow.Clear();
                Microsoft.SmallBasic.Library.Controls.HideControl(startbutton);
                Microsoft.SmallBasic.Library.Controls.HideControl(howtobutton);
                Microsoft.SmallBasic.Library.Controls.HideControl(exitbutton);
                startgame();
            }
            else
            {
                if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((clicked == howtobutton)))
                {
                    // The instruction lines are joined with GetCharacter(10), a line feed. Two in
                    // a row leave a blank line. The second argument is the dialog title. The menu
                    // stays in place after the dialog closes.
                    Microsoft.SmallBasic.Library.GraphicsWindow.ShowMessage((((((((("ЗААВАР: " + Microsoft.SmallBasic.Library.Text.GetCharacter(((Microsoft.SmallBasic.Library.Primitive)(10)))) + Microsoft.SmallBasic.Library.Text.GetCharacter(((Microsoft.SmallBasic.Library.Primitive)(10)))) + "• Супермен: СУМНЫ ТОВЧУУДААР ХӨДӨЛНӨ") + Microsoft.SmallBasic.Library.Text.GetCharacter(((Microsoft.SmallBasic.Library.Primitive)(10)))) + "• Бэтмен: WASD ТОВЧУУДААР ХӨДӨЛНӨ") + Microsoft.SmallBasic.Library.Text.GetCharacter(((Microsoft.SmallBasic.Library.Primitive)(10)))) + Microsoft.SmallBasic.Library.Text.GetCharacter(((Microsoft.SmallBasic.Library.Primitive)(10)))) + "ТҮРҮҮЛЖ ЭРДЭНЭСИЙГ АВАХ НЬ ХОЖНО!"), ((Microsoft.SmallBasic.Library.Primitive)("ТОГЛООМЫН ЗААВАР")));
                }
                else
                {
                    if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((clicked == exitbutton)))
                    {
                        // Ends the whole program straight from the menu.
                        Microsoft.SmallBasic.Library.Program.End();
                    }
                }
            }
}

/// <summary>
/// Function for startgame
/// </summary>
internal static void startgame() {
            // These three values are reset at the start of every round. This guarantees Superman
            // always moves first and the treasure can be won again.
            gamestate = ((Microsoft.SmallBasic.Library.Primitive)("playing"));
            treasurecollected = ((Microsoft.SmallBasic.Library.Primitive)("False"));
            currentplayer = ((Microsoft.SmallBasic.Library.Primitive)(1));
            Microsoft.SmallBasic.Library.GraphicsWindow.Clear();
            Microsoft.SmallBasic.Library.GraphicsWindow.BrushColor = ((Microsoft.SmallBasic.Library.Primitive)("DarkBlue"));
            // A dark 900 by 40 bar across the top serves as a status strip. The move bounds in
            // onkeydown require y above 60, so players stay below it.
            Microsoft.SmallBasic.Library.GraphicsWindow.FillRectangle(((Microsoft.SmallBasic.Library.Primitive)(0)), ((Microsoft.SmallBasic.Library.Primitive)(0)), ((Microsoft.SmallBasic.Library.Primitive)(900)), ((Microsoft.SmallBasic.Library.Primitive)(40)));
            Microsoft.SmallBasic.Library.GraphicsWindow.BrushColor = ((Microsoft.SmallBasic.Library.Primitive)("White"));
            // The text shapes come out white because BrushColor was changed to White just before.
            // They are placed along the bar, with Superman at the left, the turn text near the
            // middle and Batman at the right.
            supermanscoretext = Microsoft.SmallBasic.Library.Shapes.AddText(((Microsoft.SmallBasic.Library.Primitive)("Супермен")));
            batmanscoretext = Microsoft.SmallBasic.Library.Shapes.AddText(((Microsoft.SmallBasic.Library.Primitive)("Бэтмен")));
            Microsoft.SmallBasic.Library.Shapes.Move(supermanscoretext, ((Microsoft.SmallBasic.Library.Primitive)(10)), ((Microsoft.SmallBasic.Library.Primitive)(10)));
            Microsoft.SmallBasic.Library.Shapes.Move(batmanscoretext, ((Microsoft.SmallBasic.Library.Primitive)(800)), ((Microsoft.SmallBasic.Library.Primitive)(10)));
            turnindicator = Microsoft.SmallBasic.Library.Shapes.AddText(((Microsoft.SmallBasic.Library.Primitive)("СУПЕРМЕН-Ы ЭЭЛЖ")));
            Microsoft.SmallBasic.Library.Shapes.Move(turnindicator, ((Microsoft.SmallBasic.Library.Primitive)(380)), ((Microsoft.SmallBasic.Library.Primitive)(10)));
            // GetRandomNumber returns a value from 1 to its argument, so the treasure lands at x
            // 21 to 820 and y 51 to 550. The loop below then measures the players against this
            // fixed spot.
            treasurex = ((Microsoft.SmallBasic.Library.Math.GetRandomNumber(((Microsoft.SmallBasic.Library.Primitive)(800))) + ((Microsoft.SmallBasic.Library.Primitive)(20))));
            treasurey = ((Microsoft.SmallBasic.Library.Math.GetRandomNumber(((Microsoft.SmallBasic.Library.Primitive)(500))) + ((Microsoft.SmallBasic.Library.Primitive)(50))));
            treasure = Microsoft.SmallBasic.Library.Shapes.AddImage(treasureimg);
            Microsoft.SmallBasic.Library.Shapes.Move(treasure, treasurex, treasurey);
            // Reset to "False" so that the loop body runs at least once.
            validplacement = ((Microsoft.SmallBasic.Library.Primitive)("False"));
            // The loop redraws both player spots until they are more than 100 apart and each is
            // more than 100 from the treasure. The treasure itself is placed once and never moves.
            // With these ranges some pair is always found, but the number of tries is not bounded.
            while (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((validplacement == ((Microsoft.SmallBasic.Library.Primitive)("False")))))
            {
                // The spawn ranges are a little wider than the move bounds. A player placed at y
                // 55 can step down to 75 but can never come back to 55, and the same holds at x 21
                // or y 545.
                superx = ((Microsoft.SmallBasic.Library.Math.GetRandomNumber(((Microsoft.SmallBasic.Library.Primitive)(800))) + ((Microsoft.SmallBasic.Library.Primitive)(20))));
                supery = ((Microsoft.SmallBasic.Library.Math.GetRandomNumber(((Microsoft.SmallBasic.Library.Primitive)(500))) + ((Microsoft.SmallBasic.Library.Primitive)(50))));
                batx = ((Microsoft.SmallBasic.Library.Math.GetRandomNumber(((Microsoft.SmallBasic.Library.Primitive)(800))) + ((Microsoft.SmallBasic.Library.Primitive)(20))));
                baty = ((Microsoft.SmallBasic.Library.Math.GetRandomNumber(((Microsoft.SmallBasic.Library.Primitive)(500))) + ((Microsoft.SmallBasic.Library.Primitive)(50))));
                // Straight-line distance between the two corners. For example, Superman at
                // (100,100) and Batman at (180,160) gives the square root of 6400 plus 3600, which
                // is exactly 100. That pair fails the check below and is redrawn.
                playerdistance = Microsoft.SmallBasic.Library.Math.SquareRoot((((superx - batx) * (superx - batx)) + ((supery - baty) * (supery - baty))));
                treasuredist1 = Microsoft.SmallBasic.Library.Math.SquareRoot((((superx - treasurex) * (superx - treasurex)) + ((supery - treasurey) * (supery - treasurey))));
                treasuredist2 = Microsoft.SmallBasic.Library.Math.SquareRoot((((batx - treasurex) * (batx - treasurex)) + ((baty - treasurey) * (baty - treasurey))));
                // All three gaps must be strictly greater than 100. A distance of exactly 100
                // still causes a retry.
                if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallBasic.Library.Primitive.op_And(Microsoft.SmallBasic.Library.Primitive.op_And((playerdistance > ((Microsoft.SmallBasic.Library.Primitive)(100))), (treasuredist1 > ((Microsoft.SmallBasic.Library.Primitive)(100)))), (treasuredist2 > ((Microsoft.SmallBasic.Library.Primitive)(100))))))
                {
                    validplacement = ((Microsoft.SmallBasic.Library.Primitive)("True"));
                }
            }
            // The player images are added only after the loop ends, so only the accepted positions
            // ever appear on screen.
            superman = Microsoft.SmallBasic.Library.Shapes.AddImage(supermanimg);
            Microsoft.SmallBasic.Library.Shapes.Move(superman, superx, supery);
            batman = Microsoft.SmallBasic.Library.Shapes.AddImage(batmanimg);
            Microsoft.SmallBasic.Library.Shapes.Move(batman, batx, baty);
            // Key handling begins here, after the players exist. Before the first game no key
            // handler is attached at all.
            Microsoft.SmallBasic.Library.GraphicsWindow.KeyDown += new Microsoft.SmallBasic.Library.SmallBasicCallback(onkeydown);
}

/// <summary>
/// Function which handles the KeyDown event.
/// </summary>
internal static void onkeydown() {
            // The key is read before any checks. After gameover sets gamestate to "gameOver",
            // every key press falls through without effect.
            key = Microsoft.SmallBasic.Library.GraphicsWindow.LastKey;
            if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((gamestate == ((Microsoft.SmallBasic.Library.Primitive)("playing")))))
            {
                if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((currentplayer == ((Microsoft.SmallBasic.Library.Primitive)(1)))))
                {
                    // During Superman's turn only the four arrow keys count. WASD or any other key
                    // is ignored, and the turn stays with Superman.
                    if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallBasic.Library.Primitive.op_Or(Microsoft.SmallBasic.Library.Primitive.op_Or(Microsoft.SmallBasic.Library.Primitive.op_Or((key == ((Microsoft.SmallBasic.Library.Primitive)("Left"))), (key == ((Microsoft.SmallBasic.Library.Primitive)("Right")))), (key == ((Microsoft.SmallBasic.Library.Primitive)("Up")))), (key == ((Microsoft.SmallBasic.Library.Primitive)("Down"))))))
                    {
                        // The move starts from a copy of the current position, so a rejected move
                        // leaves superx and supery unchanged.
                        newx = superx;
                        newy = supery;
                        if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((key == ((Microsoft.SmallBasic.Library.Primitive)("Left")))))
                        {
                            newx = (newx - ((Microsoft.SmallBasic.Library.Primitive)(20)));
                        }
                        else
                        {
                            if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((key == ((Microsoft.SmallBasic.Library.Primitive)("Right")))))
                            {
                                newx = (newx + ((Microsoft.SmallBasic.Library.Primitive)(20)));
                            }
                            else
                            {
                                if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((key == ((Microsoft.SmallBasic.Library.Primitive)("Up")))))
                                {
                                    newy = (newy - ((Microsoft.SmallBasic.Library.Primitive)(20)));
                                }
                                else
                                {
                                    if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((key == ((Microsoft.SmallBasic.Library.Primitive)("Down")))))
                                    {
                                        newy = (newy + ((Microsoft.SmallBasic.Library.Primitive)(20)));
                                    }
                                }
                            }
                        }
                        // Bounds check. For example, with superx at 30, Left gives a newx of 10,
                        // which is not above 20. The move is dropped and it is still Superman's
                        // turn.
                        if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallBasic.Library.Primitive.op_And(Microsoft.SmallBasic.Library.Primitive.op_And(Microsoft.SmallBasic.Library.Primitive.op_And((newx > ((Microsoft.SmallBasic.Library.Primitive)(20))), (newx < ((Microsoft.SmallBasic.Library.Primitive)(840)))), (newy > ((Microsoft.SmallBasic.Library.Primitive)(60)))), (newy < ((Microsoft.SmallBasic.Library.Primitive)(540))))))
                        {
                            // Spacing check against Batman. For example, with Superman at
                            // (400,300) and Batman at (400,350), Down gives 320, which is 30 away
                            // from Batman. Since that is under 60, the move is rejected without
                            // passing the turn.
                            distance = Microsoft.SmallBasic.Library.Math.SquareRoot((((newx - batx) * (newx - batx)) + ((newy - baty) * (newy - baty))));
                            if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((distance >= ((Microsoft.SmallBasic.Library.Primitive)(60)))))
                            {
                                // The coordinates are committed before the shape is moved and
                                // before checktreasure runs, because checktreasure reads superx
                                // and supery directly. Passing the turn first also means the
                                // indicator already names Batman if this move wins.
                                superx = newx;
                                supery = newy;
                                Microsoft.SmallBasic.Library.Shapes.Move(superman, superx, supery);
                                currentplayer = ((Microsoft.SmallBasic.Library.Primitive)(2));
                                Microsoft.SmallBasic.Library.Shapes.SetText(turnindicator, ((Microsoft.SmallBasic.Library.Primitive)("БЭТМЕН-Ы ЭЭЛЖ")));
                                checktreasure();
                            }
                        }
                    }
                }
                else
                {
                    // This mirrors Superman's branch, with A and D for left and right and W and S
                    // for up and down, in 20-pixel steps.
                    if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((currentplayer == ((Microsoft.SmallBasic.Library.Primitive)(2)))))
                    {
                        if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallBasic.Library.Primitive.op_Or(Microsoft.SmallBasic.Library.Primitive.op_Or(Microsoft.SmallBasic.Library.Primitive.op_Or((key == ((Microsoft.SmallBasic.Library.Primitive)("A"))), (key == ((Microsoft.SmallBasic.Library.Primitive)("D")))), (key == ((Microsoft.SmallBasic.Library.Primitive)("W")))), (key == ((Microsoft.SmallBasic.Library.Primitive)("S"))))))
                        {
                            newx = batx;
                            newy = baty;
                            if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((key == ((Microsoft.SmallBasic.Library.Primitive)("A")))))
                            {
                                newx = (newx - ((Microsoft.SmallBasic.Library.Primitive)(20)));
                            }
                            else
                            {
                                if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((key == ((Microsoft.SmallBasic.Library.Primitive)("D")))))
                                {
                                    newx = (newx + ((Microsoft.SmallBasic.Library.Primitive)(20)));
                                }
                                else
                                {
                                    if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((key == ((Microsoft.SmallBasic.Library.Primitive)("W")))))
                                    {
                                        newy = (newy - ((Microsoft.SmallBasic.Library.Primitive)(20)));
                                    }
                                    else
                                    {
                                        if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((key == ((Microsoft.SmallBasic.Library.Primitive)("S")))))
                                        {
                                            newy = (newy + ((Microsoft.SmallBasic.Library.Primitive)(20)));
                                        }
                                    }
                                }
                            }
                            // These are the same bounds as for Superman, so both players share one
                            // playing area.
                            if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallBasic.Library.Primitive.op_And(Microsoft.SmallBasic.Library.Primitive.op_And(Microsoft.SmallBasic.Library.Primitive.op_And((newx > ((Microsoft.SmallBasic.Library.Primitive)(20))), (newx < ((Microsoft.SmallBasic.Library.Primitive)(840)))), (newy > ((Microsoft.SmallBasic.Library.Primitive)(60)))), (newy < ((Microsoft.SmallBasic.Library.Primitive)(540))))))
                            {
                                // Batman is kept at least 60 away from Superman's current
                                // position. Otherwise the move is dropped and Batman moves again.
                                distance = Microsoft.SmallBasic.Library.Math.SquareRoot((((newx - superx) * (newx - superx)) + ((newy - supery) * (newy - supery))));
                                if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((distance >= ((Microsoft.SmallBasic.Library.Primitive)(60)))))
                                {
                                    batx = newx;
                                    baty = newy;
                                    Microsoft.SmallBasic.Library.Shapes.Move(batman, batx, baty);
                                    currentplayer = ((Microsoft.SmallBasic.Library.Primitive)(1));
                                    Microsoft.SmallBasic.Library.Shapes.SetText(turnindicator, ((Microsoft.SmallBasic.Library.Primitive)("СУПЕРМЕН-Ы ЭЭЛЖ")));
                                    // This runs after Batman's coordinates are updated, so the
                                    // distance check sees the new position.
                                    checktreasure();
                                }
                            }
                        }
                    }
                }
            }
}

/// <summary>
/// Function for checktreasure
/// </summary>
internal static void checktreasure() {
            // Both distances use image corners. Placement keeps both players more than 100 from
            // the treasure, so no one starts within the win radius of 100 and only a move can win.
            superdist = Microsoft.SmallBasic.Library.Math.SquareRoot((((superx - treasurex) * (superx - treasurex)) + ((supery - treasurey) * (supery - treasurey))));
            batdist = Microsoft.SmallBasic.Library.Math.SquareRoot((((batx - treasurex) * (batx - treasurex)) + ((baty - treasurey) * (baty - treasurey))));
            // Superman is tested first. A player within 100 ends the round on the move that
            // reached there, so when this runs only the player who just moved can newly be inside
            // the radius. The order therefore never decides between two winners.
            if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallBasic.Library.Primitive.op_And((superdist < ((Microsoft.SmallBasic.Library.Primitive)(100))), (treasurecollected == ((Microsoft.SmallBasic.Library.Primitive)("False"))))))
            {
                treasurecollected = ((Microsoft.SmallBasic.Library.Primitive)("True"));
                // The score is raised and the message is set before gameover, because gameover
                // draws winnermessage.
                scoresuperman = (scoresuperman + ((Microsoft.SmallBasic.Library.Primitive)(1)));
                winnermessage = ((Microsoft.SmallBasic.Library.Primitive)("СУПЕРМЕН ХОЖЛОО!"));
                gameover();
            }
            else
            {
                // Batman can win only if Superman's test failed. The shared treasurecollected flag
                // also blocks a second award.
                if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallBasic.Library.Primitive.op_And((batdist < ((Microsoft.SmallBasic.Library.Primitive)(100))), (treasurecollected == ((Microsoft.SmallBasic.Library.Primitive)("False"))))))
                {
                    treasurecollected = ((Microsoft.SmallBasic.Library.Primitive)("True"));
                    scorebatman = (scorebatman + ((Microsoft.SmallBasic.Library.Primitive)(1)));
                    winnermessage = ((Microsoft.SmallBasic.Library.Primitive)("БЭТМЕН ХОЖЛОО!"));
                    gameover();
                }
            }
}

/// <summary>
/// Function for gameover
/// </summary>
internal static void gameover() {
            // gamestate changes first, so any key press from here on is ignored by onkeydown.
            gamestate = ((Microsoft.SmallBasic.Library.Primitive)("gameOver"));
            // All six shapes from startgame are removed by name. The top bar is a drawing, not a
            // shape, so it stays on screen.
            Microsoft.SmallBasic.Library.Shapes.Remove(treasure);
            Microsoft.SmallBasic.Library.Shapes.Remove(superman);
            Microsoft.SmallBasic.Library.Shapes.Remove(batman);
            Microsoft.SmallBasic.Library.Shapes.Remove(turnindicator);
            Microsoft.SmallBasic.Library.Shapes.Remove(supermanscoretext);
            Microsoft.SmallBasic.Library.Shapes.Remove(batmanscoretext);
            Microsoft.SmallBasic.Library.GraphicsWindow.BrushColor = ((Microsoft.SmallBasic.Library.Primitive)("DarkBlue"));
            // Draws a dark box spanning x 200 to 700 and y 200 to 350. The gold, size-32 winner
            // text is drawn inside it at (280,250).
            Microsoft.SmallBasic.Library.GraphicsWindow.FillRectangle(((Microsoft.SmallBasic.Library.Primitive)(200)), ((Microsoft.SmallBasic.Library.Primitive)(200)), ((Microsoft.SmallBasic.Library.Primitive)(500)), ((Microsoft.SmallBasic.Library.Primitive)(150)));
            Microsoft.SmallBasic.Library.GraphicsWindow.BrushColor = ((Microsoft.SmallBasic.Library.Primitive)("Gold"));
            Microsoft.SmallBasic.Library.GraphicsWindow.FontSize = ((Microsoft.SmallBasic.Library.Primitive)(32));
            Microsoft.SmallBasic.Library.GraphicsWindow.DrawText(((Microsoft.SmallBasic.Library.Primitive)(280)), ((Microsoft.SmallBasic.Library.Primitive)(250)), winnermessage);
            // The button sits at (350,320) and is 200 by 60, so it reaches y 380, below the box's
            // bottom edge at 350.
            gameoverbutton = Microsoft.SmallBasic.Library.Controls.AddButton(((Microsoft.SmallBasic.Library.Primitive)("Гарах")), ((Microsoft.SmallBasic.Library.Primitive)(350)), ((Microsoft.SmallBasic.Library.Primitive)(320)));
            Microsoft.SmallBasic.Library.Controls.SetSize(gameoverbutton, ((Microsoft.SmallBasic.Library.Primitive)(200)), ((Microsoft.SmallBasic.Library.Primitive)(60)));
            // The game-over click is handled by ongameoverbuttonclick. That handler acts only on
            // this button.
            Microsoft.SmallBasic.Library.Controls.ButtonClicked += new Microsoft.SmallBasic.Library.SmallBasicCallback(ongameoverbuttonclick);
}

/// <summary>
/// Function which handles the ButtonClicked event of the game over screen.
/// </summary>
internal static void ongameoverbuttonclick() {
            clicked = Microsoft.SmallBasic.Library.Controls.LastClickedButton;
            // Any click on a button other than the game-over button does nothing in this handler.
            if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((clicked == gameoverbutton)))
            {
                // The button is removed and then the program ends. There is no path back to the
                // menu or to a new round.
                Microsoft.SmallBasic.Library.Controls.Remove(gameoverbutton);
                Microsoft.SmallBasic.Library.Program.End();
            }
}
}
