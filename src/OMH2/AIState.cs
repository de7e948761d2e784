namespace OMH2
{
    /// <summary>
    /// One state of a character's state machine, known by its name (Idle, Move, Attack...);
    /// animName is the upper-body clip the state waits on.
    /// </summary>
    public abstract class AIState
    {
        protected Character owner;
        protected string animName;

        public string name { get; private set; }

        public AIState(Character character, string name)
        {
            owner = character;
            this.name = name;
        }

        public void Enter()
        {
            OnEnter();
        }

        public void Exit()
        {
            OnExit();
        }

        public void Update(float deltaTime)
        {
            OnUpdate(deltaTime);
        }

        protected abstract void OnEnter();

        protected virtual void OnExit()
        {
        }

        protected abstract void OnUpdate(float deltaTime);
    }
}
