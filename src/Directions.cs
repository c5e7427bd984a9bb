//directions of the fighter's walk
public enum Directions { Forward, Backward, Left, Right }
