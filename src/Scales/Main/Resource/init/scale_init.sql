-- Scale.db: barcode scales, the products sent to them, and the scale settings
CREATE TABLE IF NOT EXISTS scale_barcode (
    balanceId INTEGER PRIMARY KEY,
    tenantId INTEGER,
    storeId INTEGER,
    scaleModelId INTEGER,
    scaleModel TEXT,
    name TEXT,
    ipAddress TEXT,
    port TEXT,
    isConnected INTEGER,
    machineId TEXT
);

CREATE TABLE IF NOT EXISTS scale_product (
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

CREATE TABLE IF NOT EXISTS scale_dictionary (
    key TEXT PRIMARY KEY,
    value TEXT
);
