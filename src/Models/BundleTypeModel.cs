namespace AnimalTrace.Models
{
    /// <summary>
    /// 분할/병합 기능에서 사용
    /// </summary>
    public class BundleTypeModel
    {
        /// <summary>
        /// Plain code/name pair; both stay null until set.
        /// </summary>
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
