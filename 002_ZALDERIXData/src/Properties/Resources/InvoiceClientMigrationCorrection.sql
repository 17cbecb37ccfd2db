-- Invoices written before the invoice client columns existed take the name and address of their linked client and firm.
UPDATE "Invoices"
SET "InvoiceClient_Name" = (SELECT trim(c."FirstName" || ' ' || coalesce(c."MiddleInitial" || ' ', '') || c."LastName") FROM "Clients" c WHERE c."Id" = "Invoices"."ClientId"),
    "InvoiceClient_FirmName" = (SELECT f."Name" FROM "Clients" c JOIN "Firms" f ON f."Id" = c."FirmId" WHERE c."Id" = "Invoices"."ClientId"),
    "InvoiceClient_Address1" = (SELECT f."Address1" FROM "Clients" c JOIN "Firms" f ON f."Id" = c."FirmId" WHERE c."Id" = "Invoices"."ClientId"),
    "InvoiceClient_Address2" = (SELECT f."Address2" FROM "Clients" c JOIN "Firms" f ON f."Id" = c."FirmId" WHERE c."Id" = "Invoices"."ClientId"),
    "InvoiceClient_City" = (SELECT f."City" FROM "Clients" c JOIN "Firms" f ON f."Id" = c."FirmId" WHERE c."Id" = "Invoices"."ClientId"),
    "InvoiceClient_State" = (SELECT f."State" FROM "Clients" c JOIN "Firms" f ON f."Id" = c."FirmId" WHERE c."Id" = "Invoices"."ClientId"),
    "InvoiceClient_Zip" = (SELECT f."Zip" FROM "Clients" c JOIN "Firms" f ON f."Id" = c."FirmId" WHERE c."Id" = "Invoices"."ClientId"),
    "InvoiceClient_Phone" = (SELECT coalesce(c."PrivatePhone", f."Phone") FROM "Clients" c LEFT JOIN "Firms" f ON f."Id" = c."FirmId" WHERE c."Id" = "Invoices"."ClientId"),
    "InvoiceClient_Fax" = (SELECT coalesce(c."PrivateFax", f."Fax") FROM "Clients" c LEFT JOIN "Firms" f ON f."Id" = c."FirmId" WHERE c."Id" = "Invoices"."ClientId"),
    "InvoiceClient_Email" = (SELECT coalesce(c."PrivateEmail", f."Email") FROM "Clients" c LEFT JOIN "Firms" f ON f."Id" = c."FirmId" WHERE c."Id" = "Invoices"."ClientId")
WHERE "ClientId" IS NOT NULL AND "InvoiceClient_Name" IS NULL;
