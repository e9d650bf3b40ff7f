/*
 * Judges whether the player has placed the puzzle's pieces correctly. Init stores the puzzle root
 * and the current puzzle. IsRight then finds the pieces named by Pic1, Pic2 and Pic3 under that
 * root and tests their positions against a rule. The rule is chosen by the puzzle's structure or,
 * for structure Other, by its answer. A larger y counts as above and a smaller x as left of, and
 * distance limits are multiples of scale. Any structure or answer without a rule yields false.
 */
using Helper;
using UnityEngine;

public class SpellRules : Singleton<SpellRules>
{
    private Transform transform;
    private StrongestSpelling currentStrongSpelling;
    /// <summary>
    /// Distance unit for all checks: 1 * scale allows up to 90 units between pieces, and 0.5 *
    /// scale allows up to 45.
    /// </summary>
    private int scale = 90;
    /// <summary>
    /// IsRight uses both stored values without checking them, so Init must run first.
    /// </summary>
    public void Init(Transform transform, StrongestSpelling currentStrongSpelling)
    {
        this.transform = transform;
        this.currentStrongSpelling = currentStrongSpelling;
    }

    public bool IsRight()
    {
        Vector3 point1 = TransformHelper.FindChildByName(transform, currentStrongSpelling.Pic1).position;
        Vector3 point2 = TransformHelper.FindChildByName(transform, currentStrongSpelling.Pic2).position;

        // If no Pic3 child is found, point3 stays at the origin, which affects only the rules that
        // read point3.
        Vector3 point3 = Vector3.zero;
        if (TransformHelper.FindChildByName(transform, currentStrongSpelling.Pic3) != null)
        {
            point3 = TransformHelper.FindChildByName(transform, currentStrongSpelling.Pic3).position;
        }

        string structure = currentStrongSpelling.structure;
        switch (structure)
        {
            case "UpDown":
                // Piece 1 must sit above piece 2 and within 90 units: point1 at (0, 100) and
                // point2 at (0, 30) pass, being 70 apart.
                if (point1.y > point2.y && Vector3.Distance(point1, point2) < 1 * scale)
                {
                    return true;
                }

                return false;
            case "LeftRight":
                // Piece 1 must be left of piece 2, again within 90 units.
                if (point1.x < point2.x && Vector3.Distance(point1, point2) < 1 * scale)
                {
                    return true;
                }

                return false;
            case "LeftMiddleRight":
                // The three pieces must be in strict left-to-right order, with no distance limit.
                if (point1.x < point2.x && point2.x < point3.x)
                {
                    return true;
                }

                return false;
            case "UpMiddleDown":
                // The three pieces must be in strict top-to-bottom order, with no distance limit.
                if (point1.y > point2.y && point2.y > point3.y)
                {
                    return true;
                }

                return false;
            case "LeftUpDown":
                // Piece 1 must be left of both others, with piece 2 above piece 3.
                if (point1.x < point2.x && point1.x < point3.x && point2.y > point3.y)
                {
                    return true;
                }

                return false;
            case "UpLeftRight":
                // Piece 1 must be above both others, with piece 2 left of piece 3.
                if (point1.y > point2.y && point1.y > point3.y && point2.x < point3.x)
                {
                    return true;
                }

                return false;
            case "LeftRightDown":
                // Pieces 1 and 2 must be side by side in that order, and both above piece 3.
                if (point1.x < point2.x && point1.y > point3.y && point2.y > point3.y)
                {
                    return true;
                }

                return false;

            case "Other":
                // Each answer listed here gets its own rule, and several share a condition; an
                // answer that is not listed falls through to false below.
                switch (currentStrongSpelling.Answer)
                {
                    case "巾":
                    case "历":
                    case "闪":
                    case "道":
                    case "店":
                        // This group only needs pieces 1 and 2 within 45 units, exactly 45
                        // included, in any direction.
                        if (Vector3.Distance(point1, point2) <= 0.5 * scale)
                        {
                            return true;
                        }

                        return false;
                    case "丸":
                    case "尤":
                        // Piece 1 must be left of and below piece 2, within 90 units inclusive.
                        if (point1.x < point2.x && point1.y < point2.y && Vector3.Distance(point1, point2) <= 1 * scale)
                        {
                            return true;
                        }

                        return false;
                    case "原":
                        // Same condition as the LeftUpDown structure.
                        if (point1.x < point2.x && point1.x < point3.x && point2.y > point3.y)
                        {
                            return true;
                        }

                        return false;
                    case "厨":
                        // Pieces 1 and 2 must both be left of piece 3; their positions relative to
                        // each other are not checked.
                        if (point1.x < point3.x && point2.x < point3.x)
                        {
                            return true;
                        }

                        return false;
                    case "周":
                        // Piece 1 is not compared with piece 3 here: piece 2 must be above piece 3
                        // and within 45 units of piece 1.
                        if (point2.y > point3.y && Vector3.Distance(point1, point2) < 0.5 * scale)
                        {
                            return true;
                        }

                        return false;
                    case "雁":
                        if (point1.x < point3.x && point2.x < point3.x)
                        {
                            return true;
                        }

                        return false;
                    case "殿":
                        // Like the case above, plus pieces 1 and 2 must be within 45 units of each
                        // other.
                        if (point1.x < point3.x && point2.x < point3.x &&
                            Vector3.Distance(point1, point2) < 0.5 * scale)
                        {
                            return true;
                        }

                        return false;
                    case "汍":
                        // Strict left-to-right order, with piece 2 also below piece 3.
                        if (point1.x < point3.x && point1.x < point2.x && point2.x < point3.x && point2.y < point3.y)
                        {
                            return true;
                        }

                        return false;
                    case "沥":
                        // Piece 1 must be left of both others, and pieces 2 and 3 within 45 units;
                        // the next case and a later case repeat this test.
                        if (point1.x < point3.x && point1.x < point2.x && Vector3.Distance(point2, point3) < 0.5 * scale)
                        {
                            return true;
                        }

                        return false;
                    case "沟":
                        if (point1.x < point3.x && point1.x < point2.x && Vector3.Distance(point2, point3) < 0.5 * scale)
                        {
                            return true;
                        }

                        return false;
                    case "汰":
                        // Piece 1 must be leftmost, with piece 3 left of and below piece 2.
                        if (point1.x < point3.x && point1.x < point2.x && point3.x < point2.x && point3.y < point2.y)
                        {
                            return true;
                        }

                        return false;
                    case "述":
                        // Pieces 1 and 2 must both be left of and below piece 3, and within 45
                        // units of each other.
                        if (point1.x < point3.x && point1.y < point3.y && point2.x < point3.x && point2.y < point3.y &&
                            Vector3.Distance(point1, point2) < 0.5 * scale)
                        {
                            return true;
                        }

                        return false;
                    case "迢":
                        // Piece 1 must be leftmost, with piece 3 below piece 2; the next case is
                        // identical.
                        if (point1.x < point3.x && point1.x < point2.x && point3.y < point2.y)
                        {
                            return true;
                        }

                        return false;
                    case "酒":
                        if (point1.x < point3.x && point1.x < point2.x && point3.y < point2.y)
                        {
                            return true;
                        }

                        return false;
                    case "酌":
                        // Pieces 1 and 2 must be left of piece 3, with piece 1 above piece 2; the
                        // same test appears twice further down.
                        if (point1.x < point3.x && point2.x < point3.x && point1.y > point2.y)
                        {
                            return true;
                        }

                        return false;
                    case "逛":
                        if (point1.x < point3.x && point2.x < point3.x && point2.x < point3.x)
                        {
                            return true;
                        }

                        return false;
                    case "透":
                        if (point1.x < point3.x && point1.x < point2.x && point2.y > point3.y)
                        {
                            return true;
                        }

                        return false;
                    case "刚":
                        if (point1.x < point3.x && point2.x < point3.x &&
                            Vector3.Distance(point2, point1) < 0.5 * scale)
                        {
                            return true;
                        }

                        return false;
                    case "别":
                        if (point1.x < point3.x && point2.x < point3.x && point1.y > point2.y)
                        {
                            return true;
                        }

                        return false;
                    case "庥":
                        if (point1.x < point3.x && point2.x < point3.x && point1.y > point2.y)
                        {
                            return true;
                        }

                        return false;
                    case "姨":
                        if (point1.x < point3.x && point1.x < point2.x &&
                            Vector3.Distance(point2, point3) < 0.5 * scale)
                        {
                            return true;
                        }

                        return false;
                    case "诉":
                        // Piece 1 must be leftmost, with piece 3 right of and below piece 2.
                        if (point1.x < point3.x && point1.x < point2.x && point3.x > point2.x && point3.y < point2.y)
                        {
                            return true;
                        }

                        return false;
                    case "王":
                        // All three pieces must be within 45 units of each other pairwise, so they
                        // must sit close together.
                        if (Vector3.Distance(point1, point3) < 0.5 * scale &&
                            Vector3.Distance(point2, point3) < 0.5 * scale &&
                            Vector3.Distance(point2, point1) < 0.5 * scale)
                        {
                            return true;
                        }

                        return false;
                    case "国":
                        // Pieces 1 and 2 must be within 45 units, with piece 3 right of and below
                        // piece 1.
                        if (Vector3.Distance(point2, point1) < 0.5 * scale && point3.x > point1.x &&
                            point3.y < point1.y)
                        {
                            return true;
                        }

                        return false;
                    case "岗":
                        // Pieces 2 and 3 must be within 45 units, and both below piece 1.
                        if (Vector3.Distance(point2, point3) < 0.5 * scale && point1.y > point2.y &&
                            point1.y > point3.y)
                        {
                            return true;
                        }

                        return false;
                }

                return false;
        }

        return false;
    }
}
