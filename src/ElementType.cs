/// <summary>
/// Kinds of scenario element; ScenarioElement casts a value to int to pick its sprite, so order
/// matters.
/// </summary>
public enum ElementType
{
    Cebola,
    CebolaCortada,
    Pedra01,
    Pedra02,
    Pedra03,
    PedraPonte01,
    PedraPonte02,
    Raiz01,
    Raiz01Cortada,
    Raiz02,
    Raiz02Cortada,
    Raiz03,
    Raiz03Cortada,
    TotemOn,
    TotemOff,
    Cogumelo01,
    Cogumelo02,
    Cogumelo03,
}
