namespace CinemaDirector.Helpers
{
  /// <summary>
  /// Bakeable interface.
  /// </summary>
  internal interface IBakeable
    {
        #region Methods

        void Bake();

        #endregion Methods
    }
}
