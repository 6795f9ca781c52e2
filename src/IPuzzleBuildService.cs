/*
 * Contract for producing a new puzzle as a list of panel types.
 */
using System.Collections.Generic;

namespace Panel
{
    /// <summary>
    /// パズル生成サービスインターフェース
    /// </summary>
    public interface IPuzzleBuildService
    {
        List<PanelType> Create();
    }
}
