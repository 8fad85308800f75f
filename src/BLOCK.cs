/// <summary>
/// What a block is to the BlockManager: a plain block, a monster to knock off, a homework piece
/// to keep, or a level selector.
/// </summary>
public enum BLOCK
{
    BLOCK,
    MONSTER,
    HOMEWORK,
    LEVELSELECT
}
