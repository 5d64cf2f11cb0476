/// <summary>
/// Provides shared string names for 60 food items: 30 carry the Breakfast prefix and 30 the
/// FastFood prefix. Three further lowercase names cover plate, pan and trash. The fields are public
/// static and not readonly, so any code can reassign one at runtime, and every later reader then
/// sees the new value. Each item value repeats its field name exactly, including spellings such as
/// Choclate and Susage. Renaming a field in the IDE therefore leaves the stored string unchanged.
/// </summary>
public static class KitchenItemNames
{
    /// <summary>
    /// Breakfast names come first, in blocks of six kept in alphabetical order within each block.
    /// </summary>
    public static string BreakfastCheeseCake = "BreakfastCheeseCake";

    public static string BreakfastCinnamonRoll = "BreakfastCinnamonRoll";

    public static string BreakfastDonut = "BreakfastDonut";

    public static string BreakfastPancake = "BreakfastPancake";

    public static string BreakfastPastry = "BreakfastPastry";

    public static string BreakfastRollCake = "BreakfastRollCake";

    /// <summary>
    /// The prefix keeps names shared with the fast food list, such as BreakfastBurger and
    /// FastFoodBurger, distinct as strings.
    /// </summary>
    public static string BreakfastBurger = "BreakfastBurger";

    public static string BreakfastCheeseSandwich = "BreakfastCheeseSandwich";

    public static string BreakfastChoclateBread = "BreakfastChoclateBread";

    public static string BreakfastColdSandwich = "BreakfastColdSandwich";

    public static string BreakfastJamAndButter = "BreakfastJamAndButter";

    public static string BreakfastSimpleSandwich = "BreakfastSimpleSandwich";

    public static string BreakfastBrownChunk = "BreakfastBrownChunk";

    public static string BreakfastFryEgg = "BreakfastFryEgg";

    public static string BreakfastMeatBall = "BreakfastMeatBall";

    public static string BreakfastOmelette = "BreakfastOmelette";

    public static string BreakfastPaprika = "BreakfastPaprika";

    public static string BreakfastSteak = "BreakfastSteak";

    public static string BreakfastCoconut = "BreakfastCoconut";

    public static string BreakfastFruitSalad = "BreakfastFruitSalad";

    public static string BreakfastFruitSticks = "BreakfastFruitSticks";

    public static string BreakfastMixFruit = "BreakfastMixFruit";

    public static string BreakfastOranges = "BreakfastOranges";

    public static string BreakfastPineApple = "BreakfastPineApple";

    /// <summary>
    /// Breakfast juices, the last breakfast block; the fast food names follow below.
    /// </summary>
    public static string BreakfastAppleJuice = "BreakfastAppleJuice";

    public static string BreakfastGrapeJuice = "BreakfastGrapeJuice";

    public static string BreakfastKiwiJuice = "BreakfastKiwiJuice";

    public static string BreakfastMelonJuice = "BreakfastMelonJuice";

    public static string BreakfastOrangeJuice = "BreakfastOrangeJuice";

    public static string BreakfastPeachJuice = "BreakfastPeachJuice";

    /// <summary>
    /// The fast food list starts here; FastFoodPastry and FastFoodRollCake differ from their
    /// breakfast counterparts only by prefix.
    /// </summary>
    public static string FastFoodDonuts = "FastFoodDonuts";

    public static string FastFoodPastry = "FastFoodPastry";

    public static string FastFoodPie = "FastFoodPie";

    public static string FastFoodPudding = "FastFoodPudding";

    public static string FastFoodRollCake = "FastFoodRollCake";

    public static string FastFoodWaffle = "FastFoodWaffle";

    public static string FastFoodBurger = "FastFoodBurger";

    public static string FastFoodFries = "FastFoodFries";

    public static string FastFoodNoodlesBowl = "FastFoodNoodlesBowl";

    public static string FastFoodPizza = "FastFoodPizza";

    public static string FastFoodRolls = "FastFoodRolls";

    public static string FastFoodHotDog = "FastFoodHotDog";

    public static string FastFoodBalls = "FastFoodBalls";

    public static string FastFoodChikenFillet = "FastFoodChikenFillet";

    public static string FastFoodDrumStick = "FastFoodDrumStick";

    public static string FastFoodPatty = "FastFoodPatty";

    /// <summary>
    /// FastFoodSteak and BreakfastSteak hold different values, so a comparison against one never
    /// matches the other.
    /// </summary>
    public static string FastFoodSteak = "FastFoodSteak";

    public static string FastFoodSusage = "FastFoodSusage";

    public static string FastFoodPepper = "FastFoodPepper";

    public static string FastFoodCucmber = "FastFoodCucmber";

    public static string FastFoodMixSalad = "FastFoodMixSalad";

    public static string FastFoodMushroom = "FastFoodMushroom";

    public static string FastFoodOnion = "FastFoodOnion";

    public static string FastFoodTomato = "FastFoodTomato";

    public static string FastFoodCrab = "FastFoodCrab";

    public static string FastFoodFish = "FastFoodFish";

    /// <summary>
    /// Fish, Fish2 and FishFillet are three separate values; C# string equality is exact, so
    /// FastFoodFish matches neither of the other two.
    /// </summary>
    public static string FastFoodFish2 = "FastFoodFish2";

    public static string FastFoodFishFillet = "FastFoodFishFillet";

    public static string FastFoodShrimps = "FastFoodShrimps";

    public static string FastFoodSushi = "FastFoodSushi";

    /// <summary>
    /// Unlike the item names, these three are lowercase and carry no prefix; C# string equality is
    /// case-sensitive, so Plate or PLATE would not match.
    /// </summary>
    public static string PlateTag = "plate";

    public static string PanTag = "pan";

    public static string Trash = "trash";
}
