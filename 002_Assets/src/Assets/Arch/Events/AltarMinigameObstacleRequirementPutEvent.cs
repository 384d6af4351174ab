namespace Assets.Arch.Events {
    using Entities;

    //Добавление алтарю недостающего ресурса для прохожедения миниигры

    public class AltarMinigameObstacleRequirementPutEvent : Event {
        public AltarMinigameObstacleRequirementPutEvent(AltarMinigameCell cell)
            : base("AltarMinigameObstacleRequirementPut", cell) {
        }
    }
}
