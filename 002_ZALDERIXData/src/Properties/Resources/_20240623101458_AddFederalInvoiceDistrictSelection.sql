-- AO44 and SF1034 invoices now name their duty district too: existing ones take the district set in the roaming options.
UPDATE "Invoices"
SET "DistrictCode" = (SELECT json_extract("Value", '$') FROM "RoamingConfiguration" WHERE "Key" = 'FederalDistrictInformation/DutyDistrictCode')
WHERE "Discriminator" IN ('AO44Invoice', 'LA1034Invoice') AND "DistrictCode" IS NULL;
