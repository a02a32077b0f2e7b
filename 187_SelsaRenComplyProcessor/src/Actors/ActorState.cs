namespace SelsaRen.Comply.Processor.Actors
{
    /// <summary>
    /// Actor state
    /// </summary>
    public enum ActorState
    {
        /// <summary>
        /// State that indicates that current instance of Actor hasn't been initialized yet.
        /// </summary>
        /// <remarks>
        /// This is the first state of the actor and the class is instantiated but <see cref="Actor.Prepare"/> and
        /// <see cref="Actor.Start"/> methods weren't called.
        /// When actor is in this state it will respond to all queries.
        /// </remarks>
        Idle,

        /// <summary>
        /// State that indicates that current instance of Actor is starting, but did not yet complete last `OnStarting` event.
        /// </summary>
        /// <remarks>
        /// When actor is in this state it will only answer to dispatched messages.
        /// </remarks>
        Starting,

        /// <summary>
        /// State that indicates that current instance of Actor is working.
        /// </summary>
        /// <remarks>
        /// When actor is in this state it will respond to all queries. It will do it's job and process received
        /// messages. Actor will remain in this state untill <see cref="Actor.Stop"/> is called.
        /// </remarks>
        Working,

        /// <summary>
        /// State that indicates that current instance of Actor received request to stop and is currently stoping.
        /// </summary>
        /// <remarks>
        /// When actor is in this state it will only answer to dispatched messages.
        /// </remarks>
        Stopping
    }
}
