/// <summary>
/// Three tutorial states, with Off as zero.
/// </summary>
public enum TutorialStatus
{
    Off,
    On,
    Never
}

public enum TutorialProgress
{
    On,
    Both,
    Never
}
