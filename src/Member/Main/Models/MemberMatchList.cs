/*
 * Plain data for one member search result: the search text, the display text in left, center and
 * right parts with a match flag for each part, and the member's number, nickname and level.
 */
namespace Member.Main.Models;

public class MemberMatchList
{
    public string SerachText { get; set; }

    public string LeftText { get; set; }

    public bool LeftMatch { get; set; } = false;

    public bool CenterMatch { get; set; } = false;

    public bool RightMatch { get; set; } = false;

    public bool MemberNoMatch { get; set; } = false;

    public string CenterText { get; set; }

    public string RightText { get; set; }

    public bool LineIsVis { get; set; }

    public string MemberNo { get; set; }

    public string NickName { get; set; }

    public string LevelDesc { get; set; }

    public int Level { get; set; }
}
