/// <summary>
/// A loot chest whose lootId a LootConfig on the same object sets from the player's class.
/// </summary>
public class LootChestAuto : LootChest
{
}
