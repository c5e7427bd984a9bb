//parts of the fighter's body that can be hit
public enum BodyParts { Jaw, Head, ChestLeft, ChestRight }
