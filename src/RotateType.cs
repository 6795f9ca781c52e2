namespace Panel
{
    /// <summary>
    /// 回転の種類
    /// </summary>
    public enum RotateType
    {
        /// <summary>
        /// Zero means no rotation.
        /// </summary>
        None = 0,
        Right = 1,
        Left = 2,
    }
}
