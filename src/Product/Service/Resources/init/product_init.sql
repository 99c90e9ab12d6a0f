-- product.db
CREATE TABLE IF NOT EXISTS pos_product (
    id INTEGER PRIMARY KEY,
    tenantId INTEGER,
    storeId INTEGER,
    barCode TEXT,
    subNo TEXT,
    pName TEXT,
    shortName TEXT,
    english TEXT,
    mnemonicCode TEXT,
    pinyinCode TEXT,
    coverImageAddress TEXT,
    unitId INTEGER,
    brandId INTEGER,
    categoryId INTEGER,
    supplierId INTEGER,
    pType TEXT,
    pStatus TEXT,
    weightWay TEXT,
    steelyardCode TEXT,
    slaveProductType TEXT,
    saleTax TEXT,
    pointValue TEXT,
    stockFlag INTEGER,
    version TEXT,
    createDate TEXT,
    modifyDate TEXT
);

CREATE TABLE IF NOT EXISTS pos_product_brand (
    id INTEGER PRIMARY KEY,
    pbName TEXT,
    dataStatus TEXT,
    version INTEGER
);

CREATE TABLE IF NOT EXISTS pos_product_category (
    id INTEGER PRIMARY KEY,
    tenantId INTEGER,
    storeId INTEGER,
    parentId INTEGER,
    categoryPath TEXT,
    pcNo TEXT,
    pcName TEXT,
    pcLevel INTEGER,
    pcType INTEGER,
    builtIn TEXT,
    showNumber TEXT,
    logo TEXT,
    source TEXT,
    dataStatus TEXT DEFAULT '1',
    createUser TEXT,
    createDate TEXT,
    version TEXT
);

CREATE TABLE IF NOT EXISTS product_category_relation (
    id INTEGER PRIMARY KEY,
    tenantId INTEGER,
    storeId INTEGER,
    productId INTEGER,
    specId INTEGER,
    categoryId INTEGER,
    dataStatus TEXT DEFAULT '1',
    createUser TEXT,
    version TEXT
);

CREATE TABLE IF NOT EXISTS pos_product_code (
    id INTEGER PRIMARY KEY,
    productId INTEGER,
    specId INTEGER,
    barCode TEXT,
    dataStatus TEXT DEFAULT '1',
    createUser TEXT,
    version TEXT
);

CREATE TABLE IF NOT EXISTS pos_product_contact (
    id INTEGER PRIMARY KEY,
    tenantId INTEGER,
    storeId INTEGER,
    masterId INTEGER,
    masterSpecId INTEGER,
    masterType INTEGER,
    slaveId INTEGER,
    slaveSpecId INTEGER,
    slaveType INTEGER,
    slaveNum INTEGER,
    type INTEGER,
    groupRule TEXT,
    dataStatus INTEGER DEFAULT 1,
    createUser TEXT,
    createDate TEXT,
    modifyDate TEXT,
    version INTEGER
);

CREATE TABLE IF NOT EXISTS pos_product_extra (
    id INTEGER PRIMARY KEY,
    tenantId INTEGER,
    productId INTEGER,
    specId INTEGER,
    goodsSpec TEXT,
    goodsWeight TEXT,
    productArea TEXT,
    pNumber TEXT,
    scaleBarCode TEXT,
    barcodeLabel TEXT,
    batchFlag INTEGER,
    expire INTEGER,
    expireDays TEXT,
    productionDate TEXT,
    mainSupplierId INTEGER,
    overSellFlag TEXT,
    timePriceFlag INTEGER,
    allowDecimal TEXT,
    packageType TEXT,
    specType TEXT,
    dataStatus TEXT DEFAULT '1',
    storeId INTEGER,
    createUser TEXT,
    version INTEGER
);

CREATE TABLE IF NOT EXISTS pos_product_image (
    id INTEGER PRIMARY KEY,
    dataStatus INTEGER,
    version INTEGER
);

CREATE TABLE IF NOT EXISTS pos_product_spec (
    id INTEGER PRIMARY KEY,
    tenantId INTEGER,
    productId INTEGER,
    specName TEXT,
    tare TEXT,
    tareUnitId INTEGER,
    psStatus TEXT,
    createUser TEXT,
    version TEXT,
    pStatus INTEGER
);

CREATE TABLE IF NOT EXISTS pos_product_store_relation (
    id INTEGER PRIMARY KEY,
    tenantId INTEGER,
    storeId INTEGER,
    productId INTEGER,
    specId INTEGER,
    salePrice TEXT,
    vipPrice TEXT,
    purPrice TEXT,
    postPrice TEXT,
    profitRate TEXT,
    spStatus TEXT,
    showNumber TEXT,
    taxCode TEXT,
    taxRate TEXT,
    taxGoodsName TEXT,
    createUser TEXT,
    createDate TEXT,
    modifyDate TEXT,
    version TEXT
);

CREATE TABLE IF NOT EXISTS pos_product_unit (
    id INTEGER PRIMARY KEY,
    tenantId INTEGER,
    puName TEXT,
    type INTEGER,
    dataStatus TEXT,
    version INTEGER
);

CREATE TABLE IF NOT EXISTS pos_product_inventory (
    productSpecId INTEGER PRIMARY KEY,
    productId INTEGER,
    storeId INTEGER,
    tenantId INTEGER,
    invQuantity REAL,
    avgPurchasePrice REAL,
    lastPurchasePrice REAL,
    dataVersion INTEGER,
    dataStatus INTEGER,
    specId INTEGER,
    storeName TEXT,
    productName TEXT
);

CREATE TABLE IF NOT EXISTS pos_supplier (
    version INTEGER,
    id INTEGER PRIMARY KEY,
    tenantId INTEGER,
    sNo TEXT,
    sName TEXT,
    mnemonicCode TEXT,
    builtIn INTEGER,
    businessStatus INTEGER,
    outerNo TEXT,
    purchaseCycle INTEGER,
    managerType INTEGER,
    storeId INTEGER,
    defaultPrice INTEGER,
    dealType INTEGER,
    dealCycle INTEGER,
    dealDate INTEGER,
    costRate REAL,
    minAmount REAL,
    contacts TEXT,
    phone TEXT,
    tel TEXT,
    address TEXT,
    fax TEXT,
    postcode TEXT,
    email TEXT,
    weChat TEXT,
    bankName TEXT,
    bankCard TEXT,
    bankCardNo TEXT,
    invoice TEXT,
    taxpayerNo TEXT,
    taxId TEXT,
    businessPic TEXT,
    licensePic TEXT,
    purchaseUserId INTEGER,
    memo TEXT,
    createUser TEXT,
    createDate TEXT,
    modifyUser TEXT,
    modifyDate TEXT,
    dataStatus INTEGER,
    province TEXT,
    provinceCode TEXT,
    city TEXT,
    cityCode TEXT,
    county TEXT,
    countyCode TEXT,
    areaCode TEXT,
    sourceId INTEGER
);

CREATE TABLE IF NOT EXISTS pos_product_inscale (
    id INTEGER PRIMARY KEY,
    balanceId INTEGER,
    productId TEXT,
    prodtceName TEXT,
    productBarCode TEXT,
    productCatorgryId TEXT,
    productUnitId INTEGER,
    productUnit TEXT,
    inBalanceCode TEXT,
    hotKey TEXT,
    salePrice REAL,
    vipPrice REAL,
    validDays REAL,
    weightWay INTEGER,
    coverImageAddress TEXT,
    deleteFlag INTEGER
);

CREATE TABLE IF NOT EXISTS pos_product_scale_product (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    balanceId INTEGER,
    hotKey TEXT,
    scaleBarCode TEXT,
    barCode TEXT,
    steelyardCode TEXT,
    pName TEXT,
    categoryId INTEGER,
    specId INTEGER,
    puName TEXT,
    salePrice REAL,
    vipPrice REAL,
    expireDays REAL,
    weightWay INTEGER,
    coverImageAddress TEXT
);

CREATE TABLE IF NOT EXISTS pos_product_dic (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    Key TEXT,
    Value TEXT
);

CREATE TABLE IF NOT EXISTS pos_product_ai (
    specId INTEGER PRIMARY KEY,
    learn INTEGER
);

CREATE TABLE IF NOT EXISTS pos_product_OrderList (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    businessType INTEGER,
    Value TEXT,
    createDate TEXT DEFAULT (datetime('now', 'localtime'))
);
