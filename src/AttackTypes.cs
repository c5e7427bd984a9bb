//attacks of the fighter, in the order of the attack buttons
public enum AttackTypes { BottomHeadLeft, BottomHeadRight, SideHeadLeft, SideHeadRight, StraightChestLeft, StraightChestRight }
