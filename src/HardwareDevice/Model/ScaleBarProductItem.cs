// 秤内商品：与基础档案共用 ScaleBarProductItemDTO
global using ScaleBarProductItem = Infrastructure.DTO.HardwareDevice.ScaleBarProductItemDTO;
