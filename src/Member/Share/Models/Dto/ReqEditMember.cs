using Newtonsoft.Json;
using System.Collections.Generic;

namespace Member.Share.Models.Dto;

public class ReqEditMember
{
    /// <summary>
    /// 常参与活动
    /// </summary>
    [JsonProperty("activity", NullValueHandling = NullValueHandling.Ignore)]
    public string Activity { get; set; }

    /// <summary>
    /// 家庭住址
    /// </summary>
    [JsonProperty("address", NullValueHandling = NullValueHandling.Ignore)]
    public string Address { get; set; }

    /// <summary>
    /// 行政区划代码
    /// </summary>
    [JsonProperty("area_code", NullValueHandling = NullValueHandling.Ignore)]
    public string AreaCode { get; set; }

    /// <summary>
    /// 区/镇
    /// </summary>
    [JsonProperty("area_desc", NullValueHandling = NullValueHandling.Ignore)]
    public string AreaDesc { get; set; }

    /// <summary>
    /// 会员生日
    /// </summary>
    [JsonProperty("birthday", NullValueHandling = NullValueHandling.Ignore)]
    public string Birthday { get; set; }

    /// <summary>
    /// 车牌
    /// </summary>
    [JsonProperty("car_number", NullValueHandling = NullValueHandling.Ignore)]
    public string CarNumber { get; set; }

    /// <summary>
    /// 证件号码
    /// </summary>
    [JsonProperty("cert_no", NullValueHandling = NullValueHandling.Ignore)]
    public string CertNo { get; set; }

    /// <summary>
    /// 证件类型:1:身份证
    /// </summary>
    [JsonProperty("cert_type", NullValueHandling = NullValueHandling.Ignore)]
    public int CertType { get; set; }

    /// <summary>
    /// 孩子生日1
    /// </summary>
    [JsonProperty("children_birthday1", NullValueHandling = NullValueHandling.Ignore)]
    public string ChildrenBirthday1 { get; set; }

    /// <summary>
    /// 孩子生日2
    /// </summary>
    [JsonProperty("children_birthday2", NullValueHandling = NullValueHandling.Ignore)]
    public string ChildrenBirthday2 { get; set; }

    /// <summary>
    /// 孩子生日3
    /// </summary>
    [JsonProperty("children_birthday3", NullValueHandling = NullValueHandling.Ignore)]
    public string ChildrenBirthday3 { get; set; }

    /// <summary>
    /// 是否有孩子:0-无 1-有
    /// </summary>
    [JsonProperty("children_flag", NullValueHandling = NullValueHandling.Ignore)]
    public int ChildrenFlag { get; set; }

    /// <summary>
    /// 有孩子数量
    /// </summary>
    [JsonProperty("children_number", NullValueHandling = NullValueHandling.Ignore)]
    public int ChildrenNumber { get; set; }

    /// <summary>
    /// 会员生日周期(日convert_day、月convert_month、年convert_year、快过/未过convert_bdgpdays)
    /// </summary>
    [JsonProperty("choice_membertype", NullValueHandling = NullValueHandling.Ignore)]
    public int ChoiceMembertype { get; set; }

    /// <summary>
    /// 选择值(convert_day、convert_month、convert_bdgpdays时需要带日、月、周期)
    /// </summary>
    [JsonProperty("choice_value", NullValueHandling = NullValueHandling.Ignore)]
    public int ChoiceValue { get; set; }

    /// <summary>
    /// 城市代码
    /// </summary>
    [JsonProperty("city_code", NullValueHandling = NullValueHandling.Ignore)]
    public int CityCode { get; set; }

    /// <summary>
    /// 市
    /// </summary>
    [JsonProperty("city_desc", NullValueHandling = NullValueHandling.Ignore)]
    public string CityDesc { get; set; }

    /// <summary>
    /// 学历:0初中及以下 1高中/中专  2专科  3本科   4硕士及以上
    /// </summary>
    [JsonProperty("education", NullValueHandling = NullValueHandling.Ignore)]
    public int Education { get; set; }

    /// <summary>
    /// 电子邮箱
    /// </summary>
    [JsonProperty("email", NullValueHandling = NullValueHandling.Ignore)]
    public string Email { get; set; }

    /// <summary>
    /// 汽车关注点
    /// </summary>
    [JsonProperty("focus_on", NullValueHandling = NullValueHandling.Ignore)]
    public string FocusOn { get; set; }

    /// <summary>
    /// 兴趣爱好
    /// </summary>
    [JsonProperty("hobby", NullValueHandling = NullValueHandling.Ignore)]
    public string Hobby { get; set; }

    /// <summary>
    /// 会员id
    /// </summary>
    [JsonProperty("id")]
    public int Id { get; set; }

    /// <summary>
    /// 年收入
    /// </summary>
    [JsonProperty("income", NullValueHandling = NullValueHandling.Ignore)]
    public int InCome { get; set; }

    /// <summary>
    /// 邀请码
    /// </summary>
    [JsonProperty("invite_code", NullValueHandling = NullValueHandling.Ignore)]
    public string InviteCode { get; set; }

    /// <summary>
    /// 标签(String类型）
    /// </summary>
    [JsonProperty("labels", NullValueHandling = NullValueHandling.Ignore)]
    public List<string> Labels { get; set; }

    /// <summary>
    /// 婚姻状况:0-未婚 1-已婚
    /// </summary>
    [JsonProperty("marital_status", NullValueHandling = NullValueHandling.Ignore)]
    public int MaritalStatus { get; set; }

    /// <summary>
    /// 商户ID
    /// </summary>
    [JsonProperty("merchantid", NullValueHandling = NullValueHandling.Ignore)]
    public string Merchantid { get; set; }

    /// <summary>
    /// 微信昵称
    /// </summary>
    [JsonProperty("nick_name", NullValueHandling = NullValueHandling.Ignore)]
    public string NickName { get; set; }

    /// <summary>
    /// 职业
    /// </summary>
    [JsonProperty("occupation", NullValueHandling = NullValueHandling.Ignore)]
    public string Occupation { get; set; }
    
    /// <summary>
    /// 外卡号
    /// </summary>
    [JsonProperty("out_member_card_no", NullValueHandling = NullValueHandling.Ignore)]
    public string OutMemberCardNo { get; set; }

    /// <summary>
    /// 手机号
    /// </summary>
    [JsonProperty("phone")]
    public string Phone { get; set; }

    /// <summary>
    /// 省（或直辖市）代码
    /// </summary>
    [JsonProperty("province_code", NullValueHandling = NullValueHandling.Ignore)]
    public string ProvinceCode { get; set; }

    /// <summary>
    /// 省
    /// </summary>
    [JsonProperty("province_desc", NullValueHandling = NullValueHandling.Ignore)]
    public string ProvinceDesc { get; set; }

    /// <summary>
    /// 姓名
    /// </summary>
    [JsonProperty("real_name", NullValueHandling = NullValueHandling.Ignore)]
    public string RealName { get; set; }

    /// <summary>
    /// 寄件方式
    /// </summary>
    [JsonProperty("receive_mode", NullValueHandling = NullValueHandling.Ignore)]
    public string ReceiveMode { get; set; }

    /// <summary>
    /// 推荐人手机号
    /// </summary>
    [JsonProperty("recommender", NullValueHandling = NullValueHandling.Ignore)]
    public string Recommender { get; set; }

    /// <summary>
    /// 备注
    /// </summary>
    [JsonProperty("remark", NullValueHandling = NullValueHandling.Ignore)]
    public string Remark { get; set; }

    /// <summary>
    /// 性别:0未知 1男 2女
    /// </summary>
    [JsonProperty("sex", NullValueHandling = NullValueHandling.Ignore)]
    public int Sex { get; set; }

    /// <summary>
    /// 购物习惯
    /// </summary>
    [JsonProperty("shopping", NullValueHandling = NullValueHandling.Ignore)]
    public string Shopping { get; set; }

    /// <summary>
    /// 伙伴职员ID
    /// </summary>
    [JsonProperty("staffid", NullValueHandling = NullValueHandling.Ignore)]
    public int Staffid { get; set; }

    /// <summary>
    /// 门店ID（小于等于0表示开卡门店为总部店铺）
    /// </summary>
    [JsonProperty("storeid", NullValueHandling = NullValueHandling.Ignore)]
    public int Storeid { get; set; }

    /// <summary>
    /// 座驾
    /// </summary>
    [JsonProperty("vehicle", NullValueHandling = NullValueHandling.Ignore)]
    public int Vehicle { get; set; }

    /// <summary>
    /// 微信ID
    /// </summary>
    [JsonProperty("wechat_id", NullValueHandling = NullValueHandling.Ignore)]
    public string WechatId { get; set; }
}
