using Cashier.Common.Enums;
using Cashier.Model;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Cashier.Interfaces;

/// <summary>
/// The printer in use, the template chosen per label type and the template list are each saved and
/// read back here. Templates are identified by long ids.
/// </summary>
public interface ILabelPrinteService
{
    /// <summary>
    /// 获取产品机型
    /// </summary>
    List<LabelPrinterModel> GetSupportedPrinters();
    /// <summary>
    /// 保存使用中
    /// </summary>
    void SaveUsing(LabelPrinterModel labelPrinterModel);
    /// <summary>
    /// 获取使用中的
    /// </summary>
    LabelPrinterModel GetUsingLabelPrinterModel();



    /// <summary>
    /// 保存使用中的本地模板
    /// </summary>
    /// <param name="labelType">标签类型</param>
    /// <param name="labelId">标签编号</param>
    void SaveUsingTemplate(LabelType labelType,long labelId);

    /// <summary>
    /// 获取使用中的本地模板，如果没有返回-1
    /// </summary>
    long GetUsingTemplate(LabelType labelType);

    /// <summary>
    /// 获取所有的本地模板
    /// </summary>
    List<LabelTemplateModel> GetAllLabelTemplates();

    /// <summary>
    /// 保存本地标签模板
    /// </summary>
    void SaveAllLabelTemplates(List<LabelTemplateModel> labelTemplates);



    /// <summary>
    /// Returns LabelTemplateData items, whereas GetAllLabelTemplates returns LabelTemplateModel.
    /// </summary>
    List<LabelTemplateData> GetAllLabelTemplateItems();

    /// <summary>
    /// 测试打印
    /// </summary>
    Task<Tuple<bool,string>> TestPrint(LabelTemplateModel labelTempalte, LabelPrinterModel printerModel) ;
}
