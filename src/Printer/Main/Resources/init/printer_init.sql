-- printer.db: printers, print dictionary, receipt and label templates
CREATE TABLE IF NOT EXISTS ls_print_device (
    id INTEGER PRIMARY KEY,
    deviceName TEXT,
    deviceSn TEXT,
    deviceType INTEGER,
    deviceSubType INTEGER,
    connectionType INTEGER,
    connectionMethod INTEGER,
    modelId INTEGER,
    brandId INTEGER,
    brandName TEXT,
    deviceIp TEXT,
    usbDeviceId TEXT,
    paperLenWid TEXT,
    paperCutType INTEGER,
    paperLinesNum INTEGER,
    bluetoothName TEXT,
    labelDirection INTEGER,
    sweet INTEGER,
    printColumn INTEGER,
    devicePrintWidth TEXT
);

CREATE TABLE IF NOT EXISTS ls_print_dic (
    key TEXT PRIMARY KEY,
    Value TEXT
);

CREATE TABLE IF NOT EXISTS ls_template_print (
    id INTEGER PRIMARY KEY,
    tenantId INTEGER,
    storeId INTEGER,
    templateType INTEGER,
    templateName TEXT,
    paperType TEXT,
    templateStyle TEXT,
    templateSize TEXT,
    content TEXT,
    remarks TEXT,
    templatePrintStatus INTEGER,
    defaultType INTEGER,
    createDate TEXT,
    updateDate TEXT,
    version TEXT,
    bgUrl TEXT
);

CREATE TABLE IF NOT EXISTS ls_template_data (
    id INTEGER PRIMARY KEY,
    attrKey TEXT,
    attrName TEXT,
    attrShowMode INTEGER,
    attrType INTEGER,
    defaultValue TEXT,
    groupKey TEXT,
    groupName TEXT,
    locationType INTEGER,
    orderNum INTEGER,
    showType INTEGER,
    templateDataStatus INTEGER
);
